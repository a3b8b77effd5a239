using System;

namespace MibeVio.Database
{
	/// <summary>	Condition of a search in a list of providers, products or factories. </summary>
	public interface IFinder
	{
		bool Match(object item);
	}

	public static class FinderExtensions
	{
		/// <summary>	The first item matching, or null. </summary>
		public static object Find(this object[] items, IFinder finder)
		{
			foreach (object item in items)
			{
				if (finder.Match(item))
					return item;
			}
			return null;
		}
	}

	/// <summary>	A provider or product of that name (letter case ignored). </summary>
	public class FindByName : IFinder
	{
		private readonly string name;

		public FindByName(string name)
		{
			this.name = name;
		}

		public bool Match(object item)
		{
			string itemName = item is Provider ? ((Provider)item).Name : item is Product ? ((Product)item).Name : null;
			return string.Equals(itemName, name, StringComparison.OrdinalIgnoreCase);
		}
	}

	/// <summary>	The factory for the provider's kind of server whose major version is the server's. </summary>
	public class FindDatabaseFactory : IFinder
	{
		private readonly Provider provider;
		private readonly string serverVersion;

		public FindDatabaseFactory(string providerName, string serverVersion)
			: this((Provider)BLEItemDataLinks.AvailableProviders.Find(new FindByName(providerName)), serverVersion)
		{
		}

		public FindDatabaseFactory(Provider provider, string serverVersion)
		{
			this.provider		= provider;
			this.serverVersion	= serverVersion;
		}

		public bool Match(object item)
		{
			DatabaseFactory factory = item as DatabaseFactory;
			return factory != null && provider != null && provider.IsSameDBMS(factory.Provider)
				&& MajorNumber(serverVersion) >= 0 && MajorNumber(serverVersion) == MajorNumber(factory.MajorVersion);
		}

		/// <summary>	The first number in the version text ("15.00.2000" and "Oracle Database 19c" give 15 and 19), or -1. </summary>
		public static int MajorNumber(string version)
		{
			if (version == null)
				return -1;
			int start = 0;
			while (start < version.Length && !char.IsDigit(version[start]))
				start++;
			int end = start;
			while (end < version.Length && char.IsDigit(version[end]))
				end++;
			return end > start ? int.Parse(version.Substring(start, end - start)) : -1;
		}
	}
}
