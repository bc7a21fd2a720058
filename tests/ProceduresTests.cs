/*
 * Each test builds a fresh SQLite database from schema.sql, seeds parameters, a company, CAE
 * ranges and their assignments, then checks what the procedures do with it. The status tests run
 * aprocesoestadodelsistema.Main as a user would, with a local HttpListener serving as HOST, and
 * check the exit code, the one request sent and every line of the status file. The last two tests
 * call prcgetparm and prcdebugfilestatus directly, so they set Config.ConfigFileName themselves
 * instead of passing a \config: argument.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using GeneXus.Programs;
using Microsoft.Data.Sqlite;
using Xunit;

// The tests set the static config file name, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets a SQLite database made from src/schema.sql, a config file naming it and a LOGS
/// folder, all in a folder of its own.
/// </summary>
public class ProceduresTests : IDisposable
{
   private const string Ruc = "211234560018";
   /// <summary>
   /// The folder path ends in "/", so file paths below are built by plain concatenation.
   /// </summary>
   private readonly string dir = Directory.CreateTempSubdirectory().FullName + "/";
   private readonly string config;

   public ProceduresTests()
   {
      config = dir + "test.config";
      File.WriteAllText(config, "Default=Data Source=" + dir + "test.db");
      Sql(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql")));
      // LOGS points at the test folder, so EstadoDelSistema.txt is written there; CAESXINSTALACION
      // gives the per-installation listing, and the unknown-RUC test deletes it to get the global
      // one.
      Sql("INSERT INTO Parametros VALUES ('LOGS', @p0), ('BASEURL', '/estado/'), ('CAESXINSTALACION', '1')", dir);
      Sql("INSERT INTO Empresa VALUES (7, @p0)", long.Parse(Ruc));
      // Two ranges in force (one ends today) and one that ended yesterday.
      Sql("INSERT INTO CAE VALUES (7, 101, @p0, 'A', 1, 1000, 120, date('now', 'localtime', '+1 year'), date('now', 'localtime')),"
         + " (7, 111, @p0, 'A', 1, 500, 0, date('now', 'localtime'), date('now', 'localtime')),"
         + " (7, 101, @p0, 'Z', 1, 500, 0, date('now', 'localtime', '-1 day'), date('now', 'localtime'))", long.Parse(Ruc));
      // Only type 101 has assignments, CAJA1 1–500 and CAJA2 501–1000, so type 111 logs "NO HAY
      // ASIGNACIONES POR INSTALACIÓN".
      Sql("INSERT INTO CAEAsign VALUES (7, 101, @p0, 'A', 1, 1, 'CAJA1', 1, 500), (7, 101, @p0, 'A', 1, 2, 'CAJA2', 501, 1000)", long.Parse(Ruc));
   }

   public void Dispose()
   {
      // Pooled connections keep test.db open; clearing the pools releases them so the folder can
      // be deleted.
      SqliteConnection.ClearAllPools();
      Directory.Delete(dir, true);
   }

   private void Sql(string sql, params object[] values)
   {
      // A connection of its own for each call, so every seeding statement is finished before the
      // program opens the database.
      using var connection = new SqliteConnection("Data Source=" + dir + "test.db");
      connection.Open();
      using SqliteCommand command = connection.CreateCommand();
      command.CommandText = sql;
      for (int i = 0; i < values.Length; i++)
         command.Parameters.AddWithValue("@p" + i, values[i]);
      command.ExecuteNonQuery();
   }

   /// <summary>
   /// The status file's texts, after checking that each line is "date time- program: TAB text".
   /// </summary>
   private string[] LoggedTexts(string program)
   {
      var line = new Regex(@"^\d\d/\d\d/\d{4} \d\d:\d\d:\d\d- " + program + ": \t(.*)$");
      // Read as Latin-1 to match FileIO's one-byte-a-character ANSI writing, so texts such as
      // "INSTALACIÓN" compare equal.
      return File.ReadAllLines(dir + "EstadoDelSistema.txt", Encoding.Latin1).Select(l =>
      {
         Match m = line.Match(l);
         // A line not in the expected form fails the test, with that line as the message.
         Assert.True(m.Success, l);
         return m.Groups[1].Value;
      }).ToArray();
   }

   /// <summary>
   /// Starts the program as a user does, with an HttpListener on a free local port as HOST; gives
   /// the exit code and the request the listener got.
   /// </summary>
   private (int code, string request, string host) Run(string ruc, string configFile)
   {
      // Port 0 lets the system choose a free port; the probe is stopped so HttpListener can take
      // that port.
      var probe = new TcpListener(IPAddress.Loopback, 0);
      probe.Start();
      string host = "127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
      probe.Stop();
      Sql("INSERT INTO Parametros VALUES ('HOST', @p0)", host);
      using var listener = new HttpListener();
      listener.Prefixes.Add("http://" + host + "/");
      listener.Start();
      // Only the first request is answered; closing the response lets the program's Send return.
      Task<string> request = listener.GetContextAsync().ContinueWith(t =>
      {
         t.Result.Response.Close();
         return t.Result.Request.HttpMethod + " " + t.Result.Request.Url.PathAndQuery;
      });
      // Main runs to its end on this thread while the listener answers on a task.
      int code = aprocesoestadodelsistema.Main(new[] { ruc, "\\config:" + configFile });
      // Waits up to five seconds; null means no request arrived.
      return (code, request.Wait(5000) ? request.Result : null, host);
   }

   [Fact]
   public void StatusRunLogsCompanyRangesAndAssignmentsThenRequestsStatusPage()
   {
      (int code, string request, string host) = Run(Ruc, config);

      Assert.Equal(0, code);
      Assert.Equal("GET /estado/MainEstadoDelSistema.aspx?7", request);
      string[] texts = LoggedTexts("AProcesoEstadoDelSistema");
      // Start time with a 2-digit year and hh:mm, the form TToC gives for lenDate 8 and lenTime 5.
      Assert.Matches(@"^\d\d/\d\d/\d\d \d\d:\d\d$", texts[1]);
      Assert.Equal(new[] {
         "FECHA DE INICIO DE ESTADO DEL SISTEMA :", texts[1], "EMPRESA RUC:", Ruc, "EMPRESA ID:", "7",
         "HOST:", host, "BASE URL:", "/estado/", "CAES :", "CAES CONFIGURADOS X INSTALACIÓN",
         "CAES DISPONIBLE TIPO CFE :", "101", "DESDE :", "120", "HASTA :", "1000", "ASIGNADOS POR INSTALACIÓN :",
         "Instalación :", "CAJA1", "Desde :", "1", "Hasta :", "500",
         "Instalación :", "CAJA2", "Desde :", "501", "Hasta :", "1000",
         "CAES DISPONIBLE TIPO CFE :", "111", "DESDE :", "0", "HASTA :", "500", "ASIGNADOS POR INSTALACIÓN :",
         "NO HAY ASIGNACIONES POR INSTALACIÓN",
         "INVOCANDO PRUEBAS EN SERVIDOR:", "FIN DE PRUEBAS EN SERVIDOR:" }, texts);
   }

   [Fact]
   public void StatusRunForUnknownRucCarriesOnWithCompanyZeroAndGlobalRanges()
   {
      Sql("DELETE FROM Parametros WHERE ParametroCode = 'CAESXINSTALACION'");

      (int code, string request, _) = Run("999", config);

      Assert.Equal(0, code);
      Assert.Equal("GET /estado/MainEstadoDelSistema.aspx?0", request);
      string[] texts = LoggedTexts("AProcesoEstadoDelSistema");
      // The company id text: 0 when no company has the RUC.
      Assert.Equal("0", texts[5]);
      Assert.Equal(new[] { "CAES :", "CAES CONFIGURADOS EN FORMA GLOBAL", "NO EXISTEN CAES DISPONIBLES.",
         "INVOCANDO PRUEBAS EN SERVIDOR:", "FIN DE PRUEBAS EN SERVIDOR:" }, texts.Skip(10));
   }

   [Fact]
   public void StatusRunOnDatabaseWithoutTablesExitsWithOne()
   {
      File.WriteAllText(dir + "empty.config", "Default=Data Source=" + dir + "empty.db");

      // The empty database has no tables, and Main reports the failure as exit code 1.
      Assert.Equal(1, aprocesoestadodelsistema.Main(new[] { Ruc, "\\config:" + dir + "empty.config" }));
   }

   [Fact]
   public void ParameterLookupGivesStoredValueOrEmpty()
   {
      GeneXus.Configuration.Config.ConfigFileName = config;

      Assert.Equal("/estado/", new prcgetparm().executeUdp("BASEURL"));
      new prcgetparm().execute("NOSUCHCODE", out string unknown);
      Assert.Equal("", unknown);
   }

   [Fact]
   public void StatusLineAppendsOneLinePerCallToLogsFile()
   {
      GeneXus.Configuration.Config.ConfigFileName = config;

      // Padded arguments show that program and text are both trimmed before logging.
      new prcdebugfilestatus().execute(" Prog ", " uno ");
      new prcdebugfilestatus().execute("Prog", "dos");

      // Both calls' lines are there, so each call appends rather than overwrites.
      Assert.Equal(new[] { "uno", "dos" }, LoggedTexts("Prog"));
   }
}
