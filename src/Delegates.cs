/*
 * Declares delegate signatures for callbacks and handlers; only PhotoSavedHandler and
 * GridRowHandler need the imported drawing and grid types.
 */
using System.Drawing;
using System.Windows.Forms;

public delegate void Callback(object sender, ConfirmEventArgs e);

public delegate void PhotoSavedHandler(int listIndex, int viewIndex, Image photo, string caption, string source, bool changed);

public delegate void RefreshCallback();

public delegate void PersonSavedHandler(string value);

public delegate void NotifyHandler();

public delegate void CompletedHandler();

public delegate void CategorySavedHandler(int id, string name);

public delegate void ConfirmCallback(bool confirmed);

/// <summary>
/// Internal, unlike the public delegates above, so only code in the same assembly can use it.
/// </summary>
internal delegate void GridRowHandler(int rowIndex, DataGridViewRow row);

internal delegate object ObjectTransformer(object value);
