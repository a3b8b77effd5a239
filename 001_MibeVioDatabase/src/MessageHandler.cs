namespace MibeVio.Database
{
	/// <summary>	Progress message of a database operation or a product data import. </summary>
	public delegate void MessageHandler(string message);
}
