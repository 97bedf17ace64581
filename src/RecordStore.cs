/*
 * Keeps a set of records in a static DataTable that is saved as encrypted XML in one file in the
 * application folder. Initialize must run first: it derives key and IV strings from two lookup
 * grids, builds the columns, then loads the file or writes an empty one. A saved table is
 * serialized with its schema, encrypted with RijndaelCipher and written as one line, and loading
 * reverses this. ImportRecord reads an encrypted single-record file, rejects a duplicate key,
 * appends the record and saves. HasKey searches a delimited string of keys built during load and
 * import.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;

internal sealed class RecordStore {
    #region Private Fields

    /// <summary>
    /// Each loaded or imported key is appended here between a start and an end delimiter; the
    /// string starts empty and only grows.
    /// </summary>
    private static string registeredKeys = string.Empty;

    #endregion Private Fields

    #region Public Methods

    public static DataTable GetTable() {
        return table;
    }

    public static void SetTable(DataTable value) {
        table = value;
    }

    #endregion Public Methods

    #region Public Methods

    //====================== [ public methods ] =============================
    public static string GetStorePath() {
        return Path.Combine(AppConstants.Paths.applicationFolder, StringResources.bin(206011880));
    }

    #endregion Public Methods

    #region Private Methods

    //====================== [ local methods ] ==============================
    private static void CreateColumns() {
        // This replaces any previous table; all ten columns use the same type, resolved by name
        // through Type.GetType.
        SetTable(new DataTable(StringResources.bin(206011898)));
        GetTable().Columns.Add(StringResources.bin(206011396), Type.GetType(StringResources.bin(206023359)));
        GetTable().Columns.Add(StringResources.bin(206023295), Type.GetType(StringResources.bin(206023359)));
        GetTable().Columns.Add(StringResources.bin(206023326), Type.GetType(StringResources.bin(206023359)));
        GetTable().Columns.Add(StringResources.bin(206011408), Type.GetType(StringResources.bin(206023359)));
        GetTable().Columns.Add(StringResources.bin(206011421), Type.GetType(StringResources.bin(206023359)));
        GetTable().Columns.Add(StringResources.bin(206023379), Type.GetType(StringResources.bin(206023359)));
        GetTable().Columns.Add(StringResources.bin(206023340), Type.GetType(StringResources.bin(206023359)));
        GetTable().Columns.Add(StringResources.bin(206011432), Type.GetType(StringResources.bin(206023359)));
        GetTable().Columns.Add(StringResources.bin(206011444), Type.GetType(StringResources.bin(206023359)));
        GetTable().Columns.Add(StringResources.bin(206011456), Type.GetType(StringResources.bin(206023359)));
    }

    /// <summary>
    /// The first string becomes the RijndaelCipher key and the second its IV, so both must be set
    /// before any save or load. The IV comes from 16 points, giving the 16 bytes the cipher's
    /// default block needs.
    /// </summary>
    private static void DeriveKeys() {
        AppConstants.LookupTables.lastQuery = GridDecoder.GridToString(AppConstants.LookupTables.keyTableA, GridDecoder.FirstPointOrder);
        AppConstants.LookupTables.lastStatus = GridDecoder.GridToString(AppConstants.LookupTables.keyTableB, GridDecoder.SecondPointOrder);
    }

    #endregion Private Methods

    #region Public Constructors

    //======================= [ constructors ] ==============================
    public RecordStore() {
    }

    #endregion Public Constructors

    #region Public Methods

    //====================== [ public methods ] =============================
    public static void Initialize() {
        DeriveKeys();
        CreateColumns();

        // A missing file is first created empty so that LoadStore has something to read.
        if(!File.Exists(GetStorePath()))
            CreateEmptyStore();

        // If the file can't be read, decrypted or parsed, it is overwritten with an empty store,
        // discarding its previous contents.
        if(!LoadStore())
            CreateEmptyStore();
    }

    public static void CreateEmptyStore() {
        // Clone copies the columns but no rows, so only the schema is written.
        DataTable empty = GetTable().Clone();
        SaveTable(empty);
    }

    #endregion Public Methods

    #region Private Methods

    private static void SaveTable(DataTable data) {
        string encrypted;
        using(StringWriter writer = new StringWriter()) {
            // WriteSchema includes the column definitions, so ReadXml can restore the columns when
            // loading.
            data.WriteXml(writer, XmlWriteMode.WriteSchema);
            // Base64 output contains no line breaks, so the whole store fits on the single line
            // that LoadStore reads.
            encrypted = RijndaelCipher.EncryptString(writer.ToString(), AppConstants.LookupTables.lastQuery, AppConstants.LookupTables.lastStatus);
        }

        using(StreamWriter fileWriter = new StreamWriter(GetStorePath(), false, Encoding.ASCII)) {
            fileWriter.WriteLine(encrypted);
        }
    }

    private static bool LoadStore() {
        try {
            string content;
            using(StreamReader fileReader = new StreamReader(GetStorePath(), Encoding.ASCII)) {
                // Only the first line is read, matching the single line SaveTable writes.
                content = fileReader.ReadLine();
            }

            string xml = RijndaelCipher.DecryptString(content, AppConstants.LookupTables.lastQuery, AppConstants.LookupTables.lastStatus);
            using(StringReader reader = new StringReader(xml)) {
                GetTable().ReadXml(reader);
            }

            foreach (DataRow row in GetTable().Rows) {
                string key = Convert.ToString(row[StringResources.bin(206011408)]);
                // This rebuilds the key index from the key column of each loaded row.
                registeredKeys = registeredKeys + StringResources.bin(206028277) + key + StringResources.bin(206028285);
            }

            return true;
        } catch (Exception) {
            return false;
        }
    }

    #endregion Private Methods

    #region Public Methods

    public static bool ImportRecord(string fileName) {
        string content = string.Empty;
        using(StreamReader fileReader = new StreamReader(fileName, Encoding.ASCII)) {
            while(fileReader.Peek() >= 0) {
                string line = fileReader.ReadLine().Trim();
                // Trimmed lines that are empty or start with the comment marker are dropped, and
                // the rest are joined with no separator, so a Base64 payload split across several
                // lines is rebuilt.
                if(line.IndexOf(StringResources.bin(206011468)) != 0 && line.Length != 0)
                    content += line;
            }
        }

        string xml = RijndaelCipher.DecryptString(content, AppConstants.LookupTables.lastQuery, AppConstants.LookupTables.lastStatus);
        DataTable imported = new DataTable();
        // With Prohibit set, a DTD in the imported XML raises an error instead of being processed,
        // and the null resolver means no external resources are fetched.
        XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
        using(StringReader reader = new StringReader(xml))
        using(XmlReader xmlReader = XmlReader.Create(reader, settings)) {
            imported.ReadXml(xmlReader);
        }

        // An import with no rows is rejected; only the first row is used, and any further rows are
        // ignored.
        if(imported.Rows.Count == 0) {
            throw new Exception(StringResources.bin(206011476));
        }
        DataRow source = imported.Rows[0];
        string key = Convert.ToString(source[StringResources.bin(206011408)]);
        // The key is placed between two fixed strings to form a Select filter; a duplicate key
        // throws before the table changes.
        if(GetTable().Select(StringResources.bin(206011509) + key + StringResources.bin(206014446)).Length > 0) {
            throw new Exception(StringResources.bin(206011522));
        }

        // Columns are copied one by one by name, so the import must contain every one of these
        // columns or the indexer throws.
        DataRow newRow = GetTable().NewRow();
        newRow[StringResources.bin(206011396)] = source[StringResources.bin(206011396)];
        newRow[StringResources.bin(206023295)] = source[StringResources.bin(206023295)];
        newRow[StringResources.bin(206023326)] = source[StringResources.bin(206023326)];
        newRow[StringResources.bin(206011408)] = source[StringResources.bin(206011408)];
        newRow[StringResources.bin(206011421)] = source[StringResources.bin(206011421)];
        newRow[StringResources.bin(206023379)] = source[StringResources.bin(206023379)];
        newRow[StringResources.bin(206023340)] = source[StringResources.bin(206023340)];
        newRow[StringResources.bin(206011432)] = source[StringResources.bin(206011432)];
        newRow[StringResources.bin(206011444)] = source[StringResources.bin(206011444)];
        newRow[StringResources.bin(206011456)] = source[StringResources.bin(206011456)];
        GetTable().Rows.Add(newRow);

        // The whole table is encrypted and rewritten after each import.
        SaveTable(GetTable());
        // The key index is updated only after the save has succeeded.
        registeredKeys = registeredKeys + StringResources.bin(206028277) + key + StringResources.bin(206028285);
        return true;
    }

    /// <summary>
    /// The search runs against the string built by LoadStore and ImportRecord, so every key reports
    /// false until Initialize has loaded the store.
    /// </summary>
    public static bool HasKey(string key) {
        string token = StringResources.bin(206028277) + key + StringResources.bin(206028285);
        return (registeredKeys.IndexOf(token) >= 0);
    }

    #endregion Public Methods

    #region Private Fields

    /// <summary>
    /// This is the shared static table behind GetTable and SetTable; it stays null until
    /// CreateColumns runs.
    /// </summary>
    private static DataTable table;

    #endregion Private Fields
}
