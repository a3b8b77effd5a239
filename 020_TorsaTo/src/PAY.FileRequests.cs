/*
 * Declares the request and reply contracts for the PAY service's file-management operations, plus
 * a filter that checks and translates conditions used when listing child files. Request properties
 * carry data-annotation rules (ranges, anchored regular expressions, allowed-value lists), and
 * some have defaults, so a list request that omits them sorts by dategen descending, 1000 rows per
 * page, from page 1. Reply classes expose public fields that pair a PAY.Erreur with the
 * operation's result. The filter's Validate checks raw values field by field, and ToDBColumn maps
 * the same field names to a column, an EXISTS clause template and a SQL type.
 */
using Sage.SCDTSCommonLib;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace TorsaTo
{
	public partial class PAY : IPAY
	{
		public partial class PayManageFileChildListReq
		{
			/// <summary>
			/// Only the four listed column names pass the list check; the initializer supplies
			/// dategen when the caller leaves the property out.
			/// </summary>
			[DataMember]
			[SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "id", Required = false, Description = "Sorted column : id, dategen (default), status, nbrtrn")]
			[EnsureElementInList(new string[]
			{
				"id",
				"dategen",
				"status",
				"nbrtrn"
			}, ErrorMessage = "Value for {0} is incorrect.")]
			public string sortedColumn { get; set; } = "dategen";

			[DataMember]
			[SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC, DESC (default)")]
			[EnsureElementInList(new string[]
			{
				"ASC",
				"DESC"
			}, ErrorMessage = "Value for {0} is incorrect.")]
			public string sortOrder { get; set; } = "DESC";

			/// <summary>
			/// The default of 1000 is also the highest value the Range rule accepts, so an omitted
			/// page size asks for the largest page allowed.
			/// </summary>
			[DataMember]
			[SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
			[System.ComponentModel.DataAnnotations.Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
			public int pageSize { get; set; } = 1000;

			/// <summary>
			/// Accepted values run from 1 to 100000, and the default is 1.
			/// </summary>
			[DataMember]
			[SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
			[System.ComponentModel.DataAnnotations.Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
			public int currentPage { get; set; } = 1;
		}

		/// <summary>
		/// Reply for the child-file list, carrying an error slot, a record count and the list of
		/// child files.
		/// </summary>
		public class PayManageFileChildListRep
		{
			public PAY.Erreur error;

			public int totalRecords;

			public List<DORTAREN.MANAGEFILE.ChildFile> childlist;
		}

		public class PayManageFileChild_Filter : ISXSAFilter
		{
			/// <summary>
			/// Only payor, acctdeb and dateexec get checks; any other field name passes untouched.
			/// Every exception raised inside, including a null values array or a null entry, is
			/// replaced by one generic message, so the field name thrown below never reaches the
			/// caller. For example, a 35-character acctdeb value exceeds the limit of 34 and
			/// surfaces only as "Incorrect filter value.".
			/// </summary>
			public override void Validate(FilterCondition condition)
			{
				try
				{
					string @field = condition.field;
					if (@field != "payor")
					{
						if (@field != "acctdeb")
						{
							if (@field == "dateexec")
							{
								// Runs a DateTime data-type attribute's validation over the whole
								// values array, under the field name.
								new DataTypeAttribute(DataType.DateTime).Validate(condition.values, condition.field);
							}
						}
						else
						{
							string[] values = condition.values;
							for (int i = 0; i < values.Length; i++)
							{
								string text = values[i];
								if (text.Length > 34)
								{
									throw new Exception(condition.field);
								}
							}
						}
					}
					else
					{
						string[] values = condition.values;
						for (int i = 0; i < values.Length; i++)
						{
							string text = values[i];
							// payor values may have up to 250 characters each; one longer value
							// rejects the whole condition.
							if (text.Length > 250)
							{
								throw new Exception(condition.field);
							}
						}
					}
				}
				catch (Exception)
				{
					throw new Exception("Incorrect filter value.");
				}
			}

			/// <summary>
			/// Returns the SQL type, the column the condition applies to, and an EXISTS template
			/// whose {0} is a format placeholder for the condition on that column. Each template
			/// joins DTSAFBANKFILECP to DTSAFBANKFILEREJ on HPNUM and POSITION, then links the
			/// rejection rows to the outer DTSAFBANKFILE through REJ_FILE_ID and the CP rows to its
			/// parent through FILE_ID_CHILDOF. This means the clause only resolves inside a query
			/// that has DTSAFBANKFILE in scope.
			/// </summary>
			public override ValueTuple<SqlType, string, string> ToDBColumn(FilterCondition condition)
			{
				// TEXT is the default; only dateexec switches the type to DATETIME.
				SqlType item = SqlType.TEXT;
				string text = string.Empty;
				string text2 = string.Empty;
				string @field = condition.field;
				if (@field != "payor")
				{
					if (@field != "acctdeb")
					{
						if (@field == "dateexec")
						{
							text = "DTSAFBANKFILECP.CTL_EXEC_DATE";
							text2 = "EXISTS (SELECT 1 FROM DTSAFBANKFILECP,DTSAFBANKFILEREJ WHERE DTSAFBANKFILECP.HPNUM=DTSAFBANKFILEREJ.HPNUM AND DTSAFBANKFILECP.POSITION=DTSAFBANKFILEREJ.POSITION\r\nAND DTSAFBANKFILE.FILE_ID=DTSAFBANKFILEREJ.REJ_FILE_ID AND DTSAFBANKFILECP.FILE_ID=DTSAFBANKFILE.FILE_ID_CHILDOF AND {0})";
							item = SqlType.DATETIME;
						}
					}
					else
					{
						text = "DTSAFBANKFILECP.CTL_CPTDEBIT";
						text2 = "EXISTS (SELECT 1 FROM DTSAFBANKFILECP,DTSAFBANKFILEREJ WHERE DTSAFBANKFILECP.HPNUM=DTSAFBANKFILEREJ.HPNUM AND DTSAFBANKFILECP.POSITION=DTSAFBANKFILEREJ.POSITION \r\nAND DTSAFBANKFILE.FILE_ID=DTSAFBANKFILEREJ.REJ_FILE_ID AND DTSAFBANKFILECP.FILE_ID=DTSAFBANKFILE.FILE_ID_CHILDOF AND {0})";
					}
				}
				else
				{
					text = "DTSAFBANKFILECP.DEBTOR_NAME";
					text2 = "EXISTS (SELECT 1 FROM DTSAFBANKFILECP,DTSAFBANKFILEREJ WHERE DTSAFBANKFILECP.HPNUM=DTSAFBANKFILEREJ.HPNUM AND DTSAFBANKFILECP.POSITION=DTSAFBANKFILEREJ.POSITION \r\nAND DTSAFBANKFILE.FILE_ID=DTSAFBANKFILEREJ.REJ_FILE_ID AND DTSAFBANKFILECP.FILE_ID=DTSAFBANKFILE.FILE_ID_CHILDOF AND {0})";
				}
				// An unknown field leaves the column empty and throws with the field name. Unlike
				// Validate, this exception is not rewrapped here.
				if (string.IsNullOrEmpty(text))
				{
					throw new Exception(condition.field);
				}
				return new ValueTuple<SqlType, string, string>(item, text, text2);
			}
		}

		/// <summary>
		/// In .NET, RegularExpression must match the entire value, so fileid must be 1 to 50
		/// letters, digits or hyphens; a standard GUID string of 36 characters fits.
		/// </summary>
		public class PayManageFileDelLinkFileReq
		{
			[DataMember]
			[SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "37166A42-B400-4672-9F4B-54065E3825DC", Required = true, Description = "It is an guid")]
			[Required]
			[RegularExpression("[A-Za-z0-9\\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
			public string fileid { get; set; }
		}

		public class PayManageFileDelLinkFileRep
		{
			public PAY.Erreur error;
		}

		public class PayManageFileEndWorkFlowLinkFileReq
		{
			[DataMember]
			[SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "37166A42-B400-4672-9F4B-54065E3825DC", Required = true, Description = "It is an guid")]
			[Required]
			[RegularExpression("[A-Za-z0-9\\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
			public string fileid { get; set; }
		}

		public class PayManageFileEndWorkFlowLinkFileRep
		{
			public PAY.Erreur error;
		}

		/// <summary>
		/// fileid, pos and hpnum are required together, and the four data fields are optional.
		/// </summary>
		public class PayManageFileModifDataReq
		{
			[DataMember]
			[SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "37166A42-B400-4672-9F4B-54065E3825DC", Required = true, Description = "It is an guid")]
			[Required]
			[RegularExpression("[A-Za-z0-9\\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
			public string fileid { get; set; }

			/// <summary>
			/// pos is held as a string of 1 to 25 digits; a 25-digit value exceeds the range of
			/// long.
			/// </summary>
			[DataMember]
			[SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = true, Description = "Trn position")]
			[Required]
			[RegularExpression("[0-9]{1,25}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
			public string pos { get; set; }

			[DataMember]
			[SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "0001", Required = true, Description = "Rm id")]
			[Required]
			[RegularExpression("[0-9]{1,25}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
			public string hpnum { get; set; }

			[DataMember]
			[SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "0", Required = false, Description = "Urgent 0:no, 1:yes")]
			[EnsureElementInList(new string[]
			{
				"0",
				"1"
			}, ErrorMessage = "Value for {0} is incorrect.")]
			public string dataurgt { get; set; }

			[DataMember]
			[SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "0", Required = false, Description = "Fees imputation")]
			[EnsureElementInList(new string[]
			{
				"SHARED",
				"PAYEE",
				"PAYOR"
			}, ErrorMessage = "Value for {0} is incorrect.")]
			public string datafees { get; set; }

			/// <summary>
			/// The description asks for yyyy-MM-dd, but the property stays a string and only
			/// carries the DateTime data-type attribute.
			/// </summary>
			[DataMember]
			[SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Execution date : yyyy-MM-dd for a date")]
			[DataType(DataType.DateTime)]
			public string datadateexec { get; set; }

			/// <summary>
			/// Values longer than 16 characters fail the StringLength rule.
			/// </summary>
			[DataMember]
			[SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "308", Required = false, Description = "Eco motif")]
			[StringLength(16, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			public string dataecomotif { get; set; }
		}

		public class PayManageFileModifDataRep
		{
			public PAY.Erreur error;
		}

		/// <summary>
		/// Takes the same three required keys as the modify request, without any data fields.
		/// </summary>
		public class PayManageFileReinitDataReq
		{
			[DataMember]
			[SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "37166A42-B400-4672-9F4B-54065E3825DC", Required = true, Description = "It is an guid")]
			[Required]
			[RegularExpression("[A-Za-z0-9\\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
			public string fileid { get; set; }

			[DataMember]
			[SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = true, Description = "Trn position")]
			[Required]
			[RegularExpression("[0-9]{1,25}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
			public string pos { get; set; }

			[DataMember]
			[SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "0001", Required = true, Description = "Rm id")]
			[Required]
			[RegularExpression("[0-9]{1,25}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
			public string hpnum { get; set; }
		}

		public class PayManageFileReinitDataRep
		{
			public PAY.Erreur error;
		}

		public class PayManageFileAddFileReq
		{
			/// <summary>
			/// The anchored pattern admits only base64 characters and padding, with no upper length
			/// bound; per the description, the payload is gzip-compressed JSON.
			/// </summary>
			[DataMember]
			[SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "H4sICCcIEVsAC3Z0c19vay5qc29uAI2UX2vCMBTF3wW/Q+nz2PrP1u0t1lYCW3WpgjD2EGuUgE0ljTCRffcl7XRWltrz0kv5nZubkzYno98zDMOcc8xKnAlaMPPF+KjfSp0u1Q01P+6JJM05ioD5cA3BsjxQtgVbwsQIhgoCEwRjNJu5rttkx2QlCt4JhYwKioXsPMNcHBOcV+unYBIZMQJJGN3h1dR4B9fKZTuuN/CD4XOrJywOTHD5WFdLxei/4dUgduskNdepGcgy0RmstxKjwLeVHCX3T56nM57Pzm4CI8LIhmYU82a66QzARIvejBulTTLkZE1/Y2rreOY6tgPb8weTTidRlL6B5XKpRbs2vYQapUNvIKUiDQL/Ir1Pk+nVHwNyNYViBpbUo2XdQcckozneJSvlcbRwVW4IF+GBc8KyY7WBBdIaEJG0BOss3hfwFY6QOhbLfrL8J3uodUZfJDuoYoxF5bZsy3esFgciuKyuFFPeE+k00YJQHhAOi3yP2RGyNc2wDLZaQmtZcHVv3MBn9rsqPvs9WfwAoFfQLuUEAAA=", Required = true, Description = "JSON flow zipped with gzip and base64 encoded")]
			[Required]
			[RegularExpression("[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
			public string file { get; set; }

			[DataMember]
			[SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = true, Description = "Workflow identifier.")]
			[Required]
			[RegularExpression("[0-9]{1,25}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
			public string idworkflow { get; set; }

			/// <summary>
			/// oriext must be 1 to 25 ASCII letters or digits, with no spaces or hyphens.
			/// </summary>
			[DataMember]
			[SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = true, Description = "System that add file.")]
			[Required]
			[RegularExpression("[A-Za-z0-9]{1,25}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
			public string oriext { get; set; }

			/// <summary>
			/// Optional: the pattern allows 0 to 255 letters, digits, spaces or hyphens, and
			/// RegularExpression treats null and empty values as valid.
			/// </summary>
			[DataMember]
			[SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "External reference come from system that add file.")]
			[RegularExpression("[A-Za-z0-9 \\-]{0,255}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
			public string refext { get; set; }
		}

		/// <summary>
		/// Returns the identifier of the added file alongside the error slot.
		/// </summary>
		public class PayManageFileAddFileRep
		{
			public string fileid;

			public PAY.Erreur error;
		}

		public class PayManageFileCheckAfReq
		{
			[DataMember]
			[SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "37166A42-B400-4672-9F4B-54065E3825DC", Required = true, Description = "It is an guid")]
			[Required]
			[RegularExpression("[A-Za-z0-9\\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
			public string fileid { get; set; }
		}

		/// <summary>
		/// afresult is returned as a plain string next to the error slot.
		/// </summary>
		public class PayManageFileCheckAfRep
		{
			public string afresult;

			public PAY.Erreur error;
		}
	}
}
