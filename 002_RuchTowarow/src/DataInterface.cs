/*
 * Static helpers for file storage, logging, compression and SQL access. Two folders named by AppId
 * sit under the per-user and all-users application data folders and are created on first request.
 * WriteToLog appends timestamped lines to a log in the shared folder. Before each write it gzips
 * an oversized log into a timestamped archive and deletes archives older than five days. The SQL
 * helpers use the SqlConnection they are given and never open or close it, so the caller must pass
 * an open connection. SelectItem works on combo boxes filled with ComboItem entries.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using System.Security;
using System.Security.AccessControl;

using System.IO.Compression;



using Microsoft.Win32;



namespace RuchTowarow
{
    /// <summary>
    /// Klasa pomocnicza do komunikacji z bazą danych
    /// </summary>
    public static class DataInterface
    {
        public static string AppRegistryPath = @"SOFTWARE\FENVEREN\RuchTowarow";

        /// <summary>
        /// Name of the subfolder that GetUserDataPath and GetCommomDataPath create under the
        /// application data folders.
        /// </summary>
        public static string AppId = "RuchTowarow";

       
        /// <summary>
        /// Zwraca ścieżkę do folderu gdzie przechowywane są indywidualne pliko aplikacji dla użytkownika.
        /// </summary>
        /// <returns></returns>
        public static string GetUserDataPath()
        {
            string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            path = Path.Combine(path, AppId);
            // The folder is created when missing, so callers can write into the returned path at
            // once.
            if (!Directory.Exists(path)) Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Zwraca ścieżkę do folderu gdzie przechowywane są wspólne (np. dla wszystkich użytkowników) pliki aplikacji.
        /// </summary>
        /// <returns></returns>
        public static string GetCommomDataPath()
        {
            string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
            path = Path.Combine(path, AppId);
            if (!Directory.Exists(path)) Directory.CreateDirectory(path);
            return path;
        }
        /// <summary>
        /// Zapisuje tekst do pliku
        /// </summary>
        /// <param name="text"></param>
        public static void WriteToLog(string text)
        {
            // Rotation and cleanup run on every call, before the new line is appended.
            string logfilePath = Path.Combine(GetCommomDataPath(), "RuchTowarow.log");

            if (File.Exists(logfilePath))
            {
                FileInfo fileinfo = new FileInfo(logfilePath);

                // Jeśli plik logu jest większy niż 1MB archiwuj go
                if (fileinfo.Length > 1048575)
                {
                    // The limit 1048575 means any log of 1048576 bytes (1 MB) or more is archived.
                    try
                    {

                        // Archive names carry the current time to the second and match the
                        // RuchTowarow_*.zip pattern used by the cleanup below.
                        string zipPath = Path.Combine(Path.GetDirectoryName(logfilePath), string.Format("RuchTowarow_{0}.zip", DateTime.Now.ToString("yyyy_MM_dd_hh_mm_ss")));

                        string logcontent = File.ReadAllText(logfilePath);
                        DataInterface.CompressStringToFile(zipPath, logcontent);
                        // The log is deleted only after the archive has been written. Any failure
                        // is swallowed, which leaves the log in place and lets the append
                        // continue.
                        File.Delete(logfilePath);

                    }
                    catch (Exception) { }
                }

            }

            // Clean up old files

            string[] files = Directory.GetFiles(GetCommomDataPath(), "RuchTowarow_*.zip");

            foreach (string file in files)
            {
                FileInfo fileinfo = new FileInfo(file);


                // An archive is removed once its creation time is earlier than midnight five days
                // ago. A deletion failure is ignored so that logging still happens.
                if (DateTime.Today.AddDays(-5) > fileinfo.CreationTime)
                {

                    try
                    {
                        File.Delete(file);
                    }
                    catch (Exception) { }

                }

            }





            // With append set to true the writer creates the file when it was just archived or
            // never existed.
            using (TextWriter tw = new StreamWriter(logfilePath, true))
            {
                tw.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + text);
                tw.Close();
            }
        }

        /// <summary>
        /// The text is written to a temporary file with File.WriteAllText, which uses UTF-8 without
        /// a BOM, and read back as bytes. The temporary file is deleted, and the bytes are gzipped
        /// into fileName, replacing any existing file.
        /// </summary>
        public static void CompressStringToFile(string fileName, string value)
        {

            string temp = Path.GetTempFileName();
            File.WriteAllText(temp, value);

            Byte[] uncompresBuffer;
            using (FileStream originalFileStream = new FileStream(temp, FileMode.Open))
            {
                uncompresBuffer = new Byte[originalFileStream.Length];
                originalFileStream.Read(uncompresBuffer, 0, (int)originalFileStream.Length);

            }
            File.Delete(temp);

            using (FileStream fileStream = new FileStream(fileName, FileMode.Create))
            {
                using (GZipStream compStream = new GZipStream(fileStream, CompressionMode.Compress, false))
                {
                    compStream.Write(uncompresBuffer, 0, uncompresBuffer.Length);

                }

            }

        }

        /// <summary>
        /// Gzips the UTF-8 bytes of the text in memory and returns them as Base64.
        /// </summary>
        public static string Compress(string text)
        {

            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(text);
            using (MemoryStream ms = new MemoryStream())
            {
                // leaveOpen is true so ms survives the GZipStream's disposal. The inner using must
                // end before ToArray, because disposal flushes the final compressed block.
                using (GZipStream zip = new GZipStream(ms, CompressionMode.Compress, true))
                {

                    zip.Write(buffer, 0, buffer.Length);
                }

                return Convert.ToBase64String(ms.ToArray());
            }
        }

        /// <summary>
        /// Zwraca dataview dla polecenia sql
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="sql"></param>
        /// <returns></returns>
        public static DataView GetDataView(SqlConnection connection, string sql)
        {
            // The table has no schema of its own. Its columns copy the reader's names and CLR
            // field types, so a query returning two columns with the same name makes Columns.Add
            // throw.
            DataView dv = new DataView(new DataTable());
            using (SqlCommand cmd = new SqlCommand(sql, connection))
            {
                // The command gets 240 seconds before timing out.
                cmd.CommandTimeout = 240;
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    object[] oa = new object[reader.FieldCount];
                    for (int i = 0; i < reader.FieldCount; ++i)
                    {
                        dv.Table.Columns.Add(new DataColumn(reader.GetName(i), reader.GetFieldType(i)));
                    }
                    // BeginLoadData suspends notifications, index upkeep and constraint checks
                    // until EndLoadData below.
                    dv.Table.BeginLoadData();
                    while (reader.Read())
                    {
                        reader.GetValues(oa);
                        // Rows.Add stores the values in a new row, so the same array can be
                        // refilled for every record.
                        dv.Table.Rows.Add(oa);
                    }
                    reader.Close();
                }
                dv.Table.EndLoadData();
            }
            return dv;
        }

        /// <summary>
        /// Zwraca następną wartość z wyliczonego identyfikatora
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="tabela"></param>
        /// <returns></returns>
        public static int GetNextIdentityFromTable(SqlConnection connection, string tabela)
        {
            // Calls spIdentyfikator with the given name and a count of 1, then reads the output
            // parameter @wynik. A DBNull or unparsable output leaves r at 0, and any result of 0
            // or less is returned as 1.
            int r = 0;
            using (SqlCommand cmd = new SqlCommand("spIdentyfikator", connection))
            {
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Clear();
                cmd.Parameters.Add(new SqlParameter("@nazwa", tabela));
                cmd.Parameters.Add(new SqlParameter("@liczba", 1));
                cmd.Parameters.Add(new SqlParameter("@wynik", SqlDbType.Int));
                cmd.Parameters["@wynik"].Direction = ParameterDirection.Output;
                cmd.ExecuteNonQuery();
                int.TryParse(cmd.Parameters["@wynik"].Value.ToString(), out r);
                if (r <= 0) r = 1;
            }
            return r;
        }

        /// <summary>
        /// Zaznacza element na liście o określonej wartości.
        /// </summary>
        /// <param name="combo"></param>
        /// <param name="value"></param>
        public static void SelectItem(System.Windows.Forms.ComboBox combo, object value)
        {

            // Compares the string forms of the values, so an int 5 matches the string "5". Every
            // item must be a ComboItem with a non-null Value, otherwise the cast or ToString
            // throws. The first match is selected; with no match the selection stays as it was.
            for (int i = 0; i < combo.Items.Count; i++)
            {
                if (((ComboItem)combo.Items[i]).Value.ToString() == value.ToString())
                {
                    combo.SelectedIndex = i;
                    return;
                }
            }
        }



     

    }

}
