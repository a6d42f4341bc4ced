// Stand-in for the LightDataAccess library (not available from any package registry here).
// Only what the project calls: DbSettings.MySQL and DbSettings.MSSQL.
namespace LightDataAccess
{
    /// <summary>
    /// SQL dialect used when building INSERT/UPDATE statements: how column names are quoted.
    /// SQLite accepts both quoting styles and the "@" parameter prefix.
    /// </summary>
    public class DbSettings
    {
        public static readonly DbSettings MySQL = new DbSettings("`", "`", "@");
        public static readonly DbSettings MSSQL = new DbSettings("[", "]", "@");

        public DbSettings(string openQuote, string closeQuote, string paramPrefix)
        {
            OpenQuote = openQuote;
            CloseQuote = closeQuote;
            ParamPrefix = paramPrefix;
        }

        public string OpenQuote { get; private set; }
        public string CloseQuote { get; private set; }
        public string ParamPrefix { get; private set; }

        public string QuoteName(string name)
        {
            return OpenQuote + name + CloseQuote;
        }
    }
}
