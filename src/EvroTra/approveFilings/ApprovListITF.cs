/*
 * Plain data holders with public fields and no behaviour of their own. Each constructor sets every
 * number to zero, every string to empty and the flag to false, so a new instance never has a null
 * string field. Callers fill the fields and read them back directly.
 */
namespace EvroTra.approveFilings
{
	/// <summary>
	/// Summary description for Form_ListITF.
	/// </summary>
public class Form_ListITF 
{
    /// <summary>
    /// The constructor leaves this array null, so a caller must allocate it before indexing into
    /// it.
    /// </summary>
    public Form_ListITF[] Arrayformlist;
	public Form_ListITF()
	{
		 formID = 0;
		 formName = "";
		 formRegulation = "";
		 errorCode = 0;
		 errorDescription = "";
		
	}
	public long formID;
    public string formName;
    public string formRegulation;
    public long errorCode;
    public string errorDescription;
}
	/// <summary>
	/// Summary description for RecordDetailsITF.
	/// </summary>
public class RecordDetailsITF 
{
    public long recordID;
    public string recordName;
    public long recordRank;
    public string recordDescription;
    public long errorCode;
    public string errorDescription;
	public string recordType;
	public RecordDetailsITF()
	{
		recordID = 0;
		 recordName = "";
		 recordRank = 0;
		 recordDescription = "";
		 errorCode = 0;
		 errorDescription = "";
		recordType="";
		IsPercentage = false;
	
	}
	public bool IsPercentage;
}

	/// <summary>
	/// Summary description for ValuesDetailsITF.
	/// </summary>
public class ValuesDetailsITF 
{
	public long recordID;
	public long entityID;
	/// <summary>
	/// The value is held as text, and an unset value reads as an empty string rather than null.
	/// </summary>
	public string value;
	public ValuesDetailsITF()
	{
		recordID = 0;
		entityID = 0;
		value = "";
	}
}

	/// <summary>
	/// Summary description for valDet.
	/// </summary>
public class valDet 
{
    public valDet[] arrayvalDet;
	public valDet()
	{
		filingID = 0;
		entityID = 0;
	}
	public long filingID;
    public long entityID;
}
}
