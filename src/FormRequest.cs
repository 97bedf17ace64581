/*
 * Builds a multipart/form-data request body from named text values and in-memory file contents,
 * sends it with POST or PUT, and returns the response text. Callers add fields with AddField,
 * AddFile or AddFileBytes, and may change a value with SetField. Post and Put then go through
 * Posting. Posting calls ReadyData, which rebuilds _sendBuffer by appending one part per field in
 * insertion order and then a closing delimiter. The append helpers grow that shared buffer in
 * place, so they must run in this order to produce a valid body.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.IO;

// ReSharper disable once CheckNamespace
internal sealed class FormRequest {
  /// <summary>
  /// Set on each FormField at construction; ReadyData uses it to choose between a plain text part
  /// and a file part with filename and content-type headers.
  /// </summary>
  private enum FieldKind : byte {
    #region Values

    File = 0x01,
    Value = 0x02,

    #endregion
  }

  #region Members

  /// <summary>
  /// Fields stay in insertion order, and the body lists its parts in that order; duplicate keys are
  /// kept as separate parts.
  /// </summary>
  private readonly List<FormField> _valueList;
  private readonly ASCIIEncoding _encoding;
  private byte[] _sendBuffer;

  #endregion

  #region Constructors

  public FormRequest() {
    _valueList = new List<FormField>();
    _encoding = new ASCIIEncoding();
    _sendBuffer = new byte[0];
  }

  #endregion

  #region Methods

  #region Normal
  public void AddField(string key, object value) {
    this._valueList.Add(new FormField(key, value));
  }

  /// <summary>
  /// Only the first field whose key matches exactly (case-sensitive) is changed; if no key matches,
  /// nothing is added and no error is raised.
  /// </summary>
  public void SetField(string key, object value) {
    for (int i = 0; i < this._valueList.Count; i++) {
      if (this._valueList[i].Key.Equals(key)) {
        this._valueList[i].Value = value;
        break;
      }
    }
  }
  #endregion
  #region FileValue
  /// <summary>
  /// The whole file is read into memory now, so later edits to the file on disk do not change what
  /// gets sent.
  /// </summary>
  public void AddFile(string key, string fileName, string filePath) {
    FileInfo file = new FileInfo(filePath);
    FileStream fs = file.OpenRead();
    byte[] fileValue = new byte[fs.Length];
    fs.Read(fileValue, 0, (int)fs.Length);
    fs.Close();

    this._valueList.Add(new FormField(key, fileValue, fileName));
  }

  public void AddFileBytes(string key, byte[] fileValue, string fileName) {
    this._valueList.Add(new FormField(key, fileValue, fileName));
  }
  #endregion

  /// <summary>
  /// With one value field "a" = 1, the body is a delimiter line, a Content-Disposition line for
  /// "a", a blank line, "1", and then the closing delimiter ending in "--".
  /// </summary>
  private void ReadyData() {
    // Each send builds the body anew, so a retry with the same request sends the same body.
    this._sendBuffer = new byte[0];
    foreach (FormField value in this._valueList) {
      if (value.PostType == FieldKind.Value) {
        this.AddStandardPostValue(value.Key, value.Value);
      } else {
        // File fields are assumed to hold byte[]; if SetField stored any other type in one, this
        // cast throws InvalidCastException.
        this.AddFilePostValue(value.Key, (byte[])value.Value, value.FileName);
      }
    }
    {
      StringBuilder buffer = new StringBuilder("--+++newhonor++++--");
      buffer.AppendLine();
      this.AddNormalStringtoBytes(buffer.ToString());
    }
  }

  private void AddNormalBytestoBytes(byte[] value) {
    int end = this._sendBuffer.Length;
    if (end < 0) end = 0;
    // Each append resizes and copies the whole buffer, so building the body costs more as parts
    // accumulate.
    Array.Resize(ref this._sendBuffer, this._sendBuffer.Length + value.Length);
    Array.Copy(value, 0, this._sendBuffer, end, value.Length);
  }

  private void AddNormalStringtoBytes(string value) {
    int end = this._sendBuffer.Length;
    if (end < 0) end = 0;
    // ASCII encoding replaces any non-ASCII character in keys, values or file names with '?'.
    byte[] val = this._encoding.GetBytes(value);
    Array.Resize(ref this._sendBuffer, this._sendBuffer.Length + val.Length);
    Array.Copy(val, 0, this._sendBuffer, end, val.Length);
  }

  private void AddStandardPostValue(string key, object value) {
    StringBuilder buffer = new StringBuilder("--+++newhonor++++");
    buffer.AppendLine();
    buffer.AppendLine("Content-Disposition: form-data; name=\"" + key + "\"");
    buffer.AppendLine();
    // A null field value throws NullReferenceException here.
    buffer.AppendLine(value.ToString());

    this.AddNormalStringtoBytes(buffer.ToString());
  }

  private void AddFilePostValue(string key, byte[] file, string fileName) {
    StringBuilder buffer = new StringBuilder("--+++newhonor++++");
    buffer.AppendLine();
    buffer.AppendLine("Content-Disposition: form-data; name=\"" + key + "\";" + " filename=\"" + fileName + "\"");
    buffer.AppendLine("Content-Type: application/octet-stream");
    buffer.AppendLine();

    this.AddNormalStringtoBytes(buffer.ToString());
    this.AddNormalBytestoBytes(file);

    // After the raw file bytes, a line break ends the part before the next delimiter.
    buffer.Remove(0, buffer.Length);
    buffer.AppendLine();
    this.AddNormalStringtoBytes(buffer.ToString());
  }

  public string Post(string url) {
    return Posting(url, RequestMethod.Post);
  }
  public string Put(string url) {
    return Posting(url, RequestMethod.Put);
  }

  private string Posting(string url, RequestMethod postingMethod) {
    // This flag is process-wide and affects every HttpWebRequest in the process, not only this
    // one.
    ServicePointManager.Expect100Continue = false;
    HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);
    webRequest.UserAgent = "Jalnero System Networking";
    webRequest.Accept = "text/plain";
    webRequest.Headers.Add("Accept-Charset: utf-8");
    webRequest.Headers.Add("Accept-Encoding: gzip,deflate");
    webRequest.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
    webRequest.KeepAlive = false;
    webRequest.Method = postingMethod == RequestMethod.Post ? "POST" : "PUT";
    // Timeout is 300000 ms (5 minutes) for getting the stream and response; ReadWriteTimeout is
    // 600000 ms (10 minutes) for the stream reads and writes.
    webRequest.Timeout = 300000;
    webRequest.ReadWriteTimeout = 600000;
    webRequest.ContentType = "multipart/form-data; boundary=+++newhonor++++";
    // The body must be built before ContentLength is set, because the length must match the bytes
    // written exactly.
    this.ReadyData();

    webRequest.ContentLength = this._sendBuffer.Length;
    Stream requestStream = webRequest.GetRequestStream();
    requestStream.Write(this._sendBuffer, 0, this._sendBuffer.Length);
    requestStream.Close();

    string result;

    // The response is decoded as UTF-8 whatever charset the server declares; a failing status
    // makes GetResponse throw WebException.
    using (WebResponse responses = webRequest.GetResponse()) {
      using (Stream stream = responses.GetResponseStream()) {
        using (StreamReader reader = new StreamReader(stream, Encoding.UTF8)) {
          result = reader.ReadToEnd();
        }
      }
    }

    return result;
  }
  #endregion

  private enum RequestMethod : byte {
    Post = 0x01,
    Put = 0x02
  }

  /// <summary>
  /// Key, file name and kind are fixed at construction; only the value can change later.
  /// </summary>
  private sealed class FormField {
    #region Members

    private readonly string _key = string.Empty;
    public string Key {
      get { return this._key; }
    }

    private object _value;
    public object Value {
      get { return this._value; }
      set { this._value = value; }
    }

    private readonly FieldKind _postType = FieldKind.Value;
    public FieldKind PostType {
      get { return this._postType; }
    }

    private readonly string _fileName = string.Empty;
    public string FileName {
      get { return this._fileName; }
    }

    #endregion

    #region Constructors

    public FormField(string key, object value) {
      this._key = key;
      this.Value = value;
    }

    public FormField(string key, object value, string fileName) {
      this._key = key;
      this.Value = value;
      this._postType = FieldKind.File;
      this._fileName = fileName;
    }

    #endregion
  }
}
