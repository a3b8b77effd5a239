using System;

namespace MibeVio.Database
{
	/// <summary>	An operation a factory runs on a product database, telling its progress. </summary>
	public abstract class DatabaseOperation
	{
		protected DatabaseFactory databaseFactory;

		public event MessageHandler Message;

		protected DatabaseOperation(DatabaseFactory databaseFactory)
		{
			this.databaseFactory = databaseFactory;
		}

		protected void SendMessage(string message)
		{
			BLEDatabase.history.Info(message);
			if (Message != null)
				Message(message);
		}

		public abstract void Execute(bool transaction, DatabaseProperties databaseProperties);
	}

	/// <summary>
	/// Installs or updates a product model: runs, as dbo, each of its scripts not executed yet.
	/// Scripts run one by one, each in its own batch, whatever the transaction wish.
	/// </summary>
	public class ModelOperation : DatabaseOperation
	{
		public ModelOperation(DatabaseFactory databaseFactory, Script[] scripts) : base(databaseFactory)
		{
			Scripts = scripts;
		}

		public Script[] Scripts { get; private set; }

		public override void Execute(bool transaction, DatabaseProperties databaseProperties)
		{
			foreach (Script script in Scripts)
			{
				if (script.WasExecuted)
					continue;
				SendMessage(string.Format(ResourceManager.GetString("message.script.execute", true), script.FileName));
				databaseFactory.GetScriptInterpreter(databaseProperties, databaseProperties.DBO, script.GetType()).Execute(script, databaseProperties, databaseProperties.DBO);
				script.WasExecuted = true;
			}
		}
	}

	/// <summary>	Creates the product database (its storage, owner and user), then installs the model. </summary>
	public class DatabaseOperationCreation : ModelOperation
	{
		private readonly BLEItemDataLink dataLink;

		public DatabaseOperationCreation(DatabaseFactory databaseFactory, BLEItemDataLink dataLink, Script[] scripts) : base(databaseFactory, scripts)
		{
			this.dataLink = dataLink;
		}

		public override void Execute(bool transaction, DatabaseProperties databaseProperties)
		{
			SendMessage(string.Format(ResourceManager.GetString("message.database.create", true), databaseProperties.InitialCatalog));
			databaseFactory.Operation = this;
			try
			{
				databaseFactory.CreateDatabase(dataLink, databaseProperties);
			}
			finally
			{
				databaseFactory.Operation = null;
			}
			base.Execute(transaction, databaseProperties);
		}
	}
}
