/*
 * Paging, sorting and filter settings for a list query; ChildFileParams nests one ChildFileFilter
 * of search strings.
 */
namespace DORTAREN.MANAGEFILE
{
	public class ChildFileFilter
	{
		public string searchaccount;
		public string searchexecdatefrom;
		public string searchexecdateto;
		public string searchpayor;
		public string where;
	}

	public class ChildFileParams
	{
		public string sortedColumn;
		public string sortOrder;
		public int pageSize;
		public int currentPage;
		public ChildFileFilter filter;
	}
}
