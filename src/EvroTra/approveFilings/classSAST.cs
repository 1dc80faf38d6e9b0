/*
 * Defines data-holder classes whose state lives entirely in public fields that callers set
 * directly. An entity can carry a simple value, arrays of sub-entities, record details and two
 * kinds of complex value, and there is also a login record. The parameterless constructors set
 * strings to empty, numbers to 0 and flags to false. The counted entity constructors only size
 * arrays.
 */
using System;

		namespace EvroTra.approveFilings
		{

		//Class for Sub_Entity_Details

		public class Sub_Entity_Details_SAST
		{
			public Int64 entityID;
			public string entityName;
			public string entityType;
			public string entityValueType;
			public Int64 entityRank;
			public Int64 entityUnder;
			public bool isHeading;
			public bool isManadatory;
			public bool isActive;
			public string errorDescription;
			public Int64 errorCode;
			
	public Sub_Entity_Details_SAST()
	{
		entityID=0;
		entityName="";
		entityType="";
		entityValueType="";
		entityRank=0;
		entityUnder=0;
		isHeading=false;
		isManadatory=false;
		isActive=false;
		errorDescription="";
		errorCode=0;
	}

		}

		//Class for Entity_Details

		public class Entity_Details_SAST
		{
			public Int64 entityID;
			public string entityName;
			public string entityType;
			public string entityValueType;
			public Int64 entityRank;
			public Int64 entityUnder;
			public bool isHeading;
			public bool isManadatory;
			public bool isActive;
			public bool isNull;
			public string errorDescription; 
			public Int64 errorCode;		
			public Int64 subEntyCnt;
			public Int64 recCnt;
			public Int64 cValTWOSECnt;
			public Int64 cValTWSECnt;
			public SimpleValue_SAST simpleVal;
			public ComplexValueTWSE_SAST[] cValTWSE;
			public ComplexValueTWOSE_SAST[] cValTWOSE;
			public Sub_Entity_Details_SAST[] subEntyDet;
			public Record_Details_SAST[] recDet;

			public Entity_Details_SAST()
			{
	
		entityID=0;
		entityName="";
		entityType="";
		entityValueType="";
		entityRank=0;
		entityUnder=0;
		isHeading=false;
		isManadatory=false;
		isActive=false;
		isNull=false;
		errorDescription="";
		errorCode=0;
		subEntyCnt=0;
		recCnt=0;
		cValTWOSECnt=0;
		cValTWSECnt=0;
		// Each array starts with one slot that already holds a default instance, so index 0 can be
		// read without a null check. simpleVal is not set here and stays null.
		cValTWSE=new ComplexValueTWSE_SAST[1];
			cValTWSE[0]=new ComplexValueTWSE_SAST();
		cValTWOSE=new ComplexValueTWOSE_SAST[1];
			cValTWOSE[0]=new ComplexValueTWOSE_SAST();
		subEntyDet=new Sub_Entity_Details_SAST[1];
			subEntyDet[0]=new Sub_Entity_Details_SAST();
				recDet=new Record_Details_SAST[1];
		recDet[0]=new Record_Details_SAST();

			}

			public Entity_Details_SAST(Int64 recCnt)
			{

			}

			/// <summary>
			/// The parameters share names with the count fields, so only the arrays are assigned.
			/// subEntyCnt, recCnt and cValTWSECnt stay 0, the new slots are null, and cValTWOSE,
			/// simpleVal and the strings stay null. A negative count throws OverflowException.
			/// </summary>
			public Entity_Details_SAST(Int64 subEntyCnt,Int64 recCnt, Int64 cValTWSECnt)
			{
			subEntyDet=new Sub_Entity_Details_SAST[subEntyCnt];
			cValTWSE=new ComplexValueTWSE_SAST[cValTWSECnt];
			recDet=new Record_Details_SAST [recCnt];
			}

			/// <summary>
			/// Follows the same pattern for recDet and cValTWOSE only, leaving subEntyDet and
			/// cValTWSE null.
			/// </summary>
			public Entity_Details_SAST(Int64 recCnt, Int64 cValTWOSECnt)
			{
			cValTWOSE=new ComplexValueTWOSE_SAST[cValTWOSECnt];
			recDet=new Record_Details_SAST [recCnt];
			}

		}

		public class SimpleValue_SAST
		{
			public string recvalue;
			public Int64 recid;
		}

		public class ComplexValueTWSE_SAST
		{
			public string recvalue;
			public Int64 recID;
			public Int64 entityID;
		}
		public class ComplexValueTWOSE_SAST
		{
			public string recvalue;
			public Int64 recID;
		}
		public class Record_Details_SAST 
		{
			public Int64 recID;
			public string recName;
			public Int64 recCount;
			public Int64 recUnder;
			public bool isActive;
			public bool isHeading;
			public string recLabel;
			public Int64 recRank;
			public bool isManadatory;
			public string recType;
			
	/// <summary>
	/// Only four fields are set, so recLabel stays null rather than empty and recCount, recRank and
	/// the flags keep their defaults.
	/// </summary>
	public Record_Details_SAST()
	{
		recID=0;
		recName="";
		recUnder=0;
		recType="";
	}
		}


		public class Login_Details_SAST
		{
			public string loginID;
			public Int64 scripID;
			public string password;
			public Int64 errorCode;
			public string errorDescription;

			/// <summary>
			/// Starts an empty login with errorCode 0.
			/// </summary>
			public Login_Details_SAST()
			{
				loginID="";
				scripID=0;
				password="";
				errorCode=0;
				errorDescription="";
			}
		}
		}
