namespace FENTARO.Web {
    using System.Configuration;
    using System.Data;
    using System.Data.EntityClient;
    using System.Data.SQLite;

    /// <summary>
    /// Opens SalesDBEntities on a SQLite file, with the connection string of the application configuration file;
    /// the file and its tables are created when missing.
    /// </summary>
    public static class SalesDatabase {
        private const string CreateTables =
            "CREATE TABLE IF NOT EXISTS Customers (CustomerID INTEGER PRIMARY KEY, CustomerName NVARCHAR NOT NULL, CustomerState NVARCHAR NOT NULL);" +
            "CREATE TABLE IF NOT EXISTS Orders (OrderID INTEGER PRIMARY KEY, OrderPrice REAL NOT NULL, OrderDate DATETIME NOT NULL, ShippingDate DATETIME, CustomerID INT NOT NULL);";

        public static SalesDBEntities Open(string file) {
            EntitySchemaResources.Register();
            EntityConnectionStringBuilder entity = new EntityConnectionStringBuilder(ConfigurationManager.ConnectionStrings["SalesDBEntities"].ConnectionString);
            SQLiteConnectionStringBuilder store = new SQLiteConnectionStringBuilder(entity.ProviderConnectionString);
            store.DataSource = file;
            entity.ProviderConnectionString = store.ConnectionString;
            using (SQLiteConnection connection = new SQLiteConnection(store.ConnectionString)) {
                connection.Open();
                using (SQLiteCommand command = new SQLiteCommand(CreateTables, connection)) {
                    command.ExecuteNonQuery();
                }
            }
            SalesDBEntities context = new SalesDBEntities(entity.ConnectionString);
            // SQLite reads INTEGER keys as Int64; the model's keys are Int32.
            ((SQLiteConnection)((EntityConnection)context.Connection).StoreConnection).AddTypeMapping("INTEGER", DbType.Int32, false);
            return context;
        }
    }
}
