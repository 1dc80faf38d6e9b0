/*
 * Two enums give cipher direction and block mode fixed numeric values.
 */
namespace CryptoSysAPI
{
	internal enum Direction
	{
		Encrypt = 1,
		Decrypt = 0,
	}

	public enum Mode
	{
		ECB = 0,
		CBC = 1,
	}
}
