namespace Belmemex.client
{
	/// <summary>
	/// Specifies the list of available product for an APIFMT Project
	/// </summary>
	public enum ApifmtProductID : int
	{
		/// <summary>
		/// Specifies the "SMP.CM" or "BCP" product.
		/// </summary>
		BCP = 0,
		/// <summary>
		/// Specifies the "SMP.ST" or "DTS" product.
		/// </summary>
		DTS = 1,
		/// <summary>
		/// Specifies the "SMP.PMT" or "PDS" product.
		/// </summary>
		PDS = 2,
		/// <summary>
		/// Specifies the "SMP" product.
		/// </summary>
		SMP_P5 = 3,
		/// <summary>
		/// Specifies the "SXA" product.
		/// </summary>
		SXA = 4,
		/// <summary>
		/// Specifies the "UM" or "U2" product.
		/// </summary>
		U2 = 5
	}

	/// <summary>
	/// Specifies the current database owner.
	/// </summary>
	public enum DatabaseOwner : int
	{
		/// <summary>
		/// Specifies that the current database user is DBA (SYBASE login).<br/>
		/// DBA account is an account reserved for administrator purpose.
		/// </summary>
		DBA = 0,
		/// <summary>
		/// Specifies that the current database user is DBO (SQL Server login).<br />
		/// DBO account is an account reserved for administrator purpose.
		/// </summary>
		DBO = 1,
		/// <summary>
		/// Specifies that the current database user is a user.<br />
		/// - In version 9.0 (and above), a value of USER is returned when DBA or DBO.<br />
		/// - In version 8.6 (and below), USER value was returned for third party user.
		/// </summary>
		USER = 2
	}

	/// <summary>
	/// Specifies the current database ProductID.
	/// </summary>
	public enum DatabaseProductID : int
	{
		/// <summary>
		/// Specifies that the database structure belongs to XRT Common Services product. 
		/// </summary>
		CS = 0,
		/// <summary>
		/// Specifies that the database structure belongs to XRT Treasury product.<br />
		/// Kept for reference only, in XRT product previously named "Universal Market" or "Treasury Management".
		/// </summary>
		U2 = 1,
		/// <summary>
		/// Specifies that the database structure belongs to XRT Datawarehouse product. 
		/// </summary>
		DWH = 2,
		/// <summary>
		/// Specifies that the database structure belongs to Payment Initiation ("BCP") product. 
		/// </summary>
		BCP = 3,
		/// <summary>
		/// Specifies that the database structure belongs to Payment Initiation ("PDS") product. 
		/// </summary>
		PDS = 4,
		/// <summary>
		/// Specifies that the database structure belongs to Payment Initiation ("P5") product. 
		/// </summary>
		P5 = 5,
		/// <summary>
		/// Specifies that the database structure belongs to XRT Next product. 
		/// </summary>
		NEXT = 6,
		/// <summary>
		/// Specifies that the database structure belongs to Fixed Asset ("NFS") product.<br/>
		/// Product was renamed in version 14.0 .
		/// </summary>
		NFS = 7
	}

	/// <summary>
	/// Specifies the family type.
	/// </summary>
	public enum FamilyType : int
	{
		/// <summary>
		/// A debit family, for payment orders.
		/// </summary>
		DEBIT = 0,
		/// <summary>
		/// A credit family, for direct debit orders.
		/// </summary>
		CREDIT = 1,
		/// <summary>
		/// A statement report family, used for statement imports; do not use them for orders.
		/// </summary>
		STATEMENT_REPORT = 2
	}

	/// <summary>
	/// Specifies the level to apply for getting function rights.
	/// </summary>
	public enum FunctionRightsLevel : int
	{
		/// <summary>
		/// Return function rights applying to connected user.
		/// </summary>
		CURRENTUSER = 0,
		/// <summary>
		/// Return function rights applying to specified user.
		/// </summary>
		USER = 1,
		/// <summary>
		/// Return function rights applying to specified profile.
		/// </summary>
		PROFILE = 2
	}

}
