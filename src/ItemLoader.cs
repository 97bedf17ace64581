/*
 * Loads lists of ItemRecord objects from MySQL: resource-held SQL templates are filled with
 * escaped arguments, run through MySqlHelper.QueryTable, and each row is mapped to a record. All
 * the loaders read the same column positions: text in columns 0 to 2 and an optional image blob in
 * column 3, and two of them also read a text column 4 and integer columns 5 and 6. Blobs are
 * decoded with ImageHelper.ReadImageFromRow and shrunk to fit 42x42; a failed decode is logged and
 * the row is kept with a null photo.
 */
using System;
using MySql.Data.MySqlClient;
using System.Data;
using System.Security.Cryptography;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;

internal sealed class ItemLoader
{
    /// <summary>
    /// Escapes special characters with the connector's EscapeString before a value is embedded in
    /// the SQL text; null passes through, and string.Format then inserts it as an empty string.
    /// </summary>
    private static string EscapeSql(string value)
    {
        if (value == null)
            return null;

        return MySql.Data.MySqlClient.MySqlHelper.EscapeString(value);
    }

    /// <summary>
    /// The template placeholders are filled in this order: {0} otherVar, {1} letterId, {2} ResType,
    /// {3} whereTxt. Each record's fourth argument is a resource string followed by letterId, not a
    /// value from the row.
    /// </summary>
    public static List<ItemRecord> LoadItemsByCode
        (string whereTxt,string ResType,string letterId,string otherVar) {
        
        List<ItemRecord> gets = new List<ItemRecord>();
        
        string sqlText = StringResources.bin(205959091);
        sqlText = string.Format(sqlText, EscapeSql(otherVar), EscapeSql(letterId), EscapeSql(ResType), EscapeSql(whereTxt));

        DataTable dt = MySqlHelper.QueryTable(sqlText);

        string strUserName="";
        string strCurName ="";
        string strEmpId = "";
        Image photo=null;
        string strGenId;
        int rdIdentify = -1;
        int rdPersonIdNumber=-1;
        
        foreach (DataRow row in dt.Rows)
            {
                strUserName = Convert.ToString(row[0]);
                strCurName=Convert.ToString(row[1]);
                strEmpId =Convert.ToString(row[2]);
                strGenId=Convert.ToString(row[4]);
               
                // The photo is reset for each row, so a row without a photo never keeps the
                // previous row's image.
                photo = null;
                if (!Convert.IsDBNull(row[3]))
                {
                    try
                    {
                        photo = ImageHelper.ReadImageFromRow(row, 3);
                        
                        if (photo != null)
                        {
                            photo = ImageHelper.ScaleToFit(photo, 42f, 42f);
                        }
                    }
                    catch (Exception ex)
                    {                        
                        Logger.WriteLogWithException(StringResources.bin(205958906), ex.Message, ex);
                        photo = null;
                    }
                }
                
                // Convert.ToInt32 throws on a DBNull here, and that ends the whole load instead of
                // skipping the row.
                rdPersonIdNumber=Convert.ToInt32(row[5]);
                rdIdentify=Convert.ToInt32(row[6]);
                   gets.Add
                    (new ItemRecord(
                      strUserName
                      , StringResources.bin(205958437)
                      , strCurName
                      , StringResources.bin(205958448) + letterId
                      , photo
                      ,strGenId
                      ,rdPersonIdNumber
                      ,rdIdentify
                      ));
            }
        
        return gets;

    }

    /// <summary>
    /// Chooses one of two templates by comparing the lower-cased ResType with a resource string.
    /// The matching branch uses only whereTxt, and the other fills {0} filter, {1} ResType and {2}
    /// whereTxt. Unlike LoadItemsByCode, this passes column 2 through as the record's fourth value.
    /// </summary>
    public static List<ItemRecord> LoadItemsByFilter(string whereTxt, string ResType, string filter)  {
    
        List<ItemRecord> gets = new List<ItemRecord>();
        string sqlText = String.Empty;
    
        if (ResType.ToLower().Equals(StringResources.bin(206008135)))
        {
            sqlText = StringResources.bin(206000506);
            sqlText = String.Format(sqlText, EscapeSql(whereTxt));
        }
        else
        {
            sqlText = StringResources.bin(206000244);
            sqlText = String.Format(sqlText, EscapeSql(filter), EscapeSql(ResType), EscapeSql(whereTxt));
        }
        
        DataTable dt = MySqlHelper.QueryTable(sqlText);
        
        string strUserName = String.Empty;
        string strCurName = String.Empty;
        string strEmpId = String.Empty;
        Image photo = null;
        
        string strGenId = String.Empty;
        
        int rdPersonIdNumber;
        
        int rdIdentify;

        foreach (DataRow row in dt.Rows)
        {
            strUserName = Convert.ToString(row[0]);
            strCurName = Convert.ToString(row[1]);
            strEmpId = Convert.ToString(row[2]);

            photo = null;
            
            if (!Convert.IsDBNull(row[3]))
            {
                try
                {
                    
                    photo = ImageHelper.ReadImageFromRow(row, 3);
                    
                    if (photo != null) {
                        photo = ImageHelper.ScaleToFit(photo, 42f, 42f);
                    }
                }
                catch (Exception exp)
                {
                    Logger.WriteLogWithException(StringResources.bin(205959049),exp.Message,exp);
                    photo = null;
                }
            }

            strGenId = Convert.ToString(row[4]);
            rdPersonIdNumber = Convert.ToInt32(row[5]);
            rdIdentify = Convert.ToInt32(row[6]);
            gets.Add
                (new ItemRecord
                    (
                        strUserName, StringResources.bin(205993240), strCurName, strEmpId, 
                        photo, strGenId, rdPersonIdNumber, rdIdentify
                    ));
        }
        return gets;
    }
    
    /// <summary>
    /// Builds one of three queries. When ResType matches one resource string, a whereTxt that
    /// matches another selects a template with no placeholders, and any other whereTxt fills {0};
    /// any other ResType fills {0} ResType and {1} whereTxt. Only columns 0 to 3 are read, and each
    /// record gets an empty string and -1, -1 as its last three values.
    /// </summary>
    public static List<ItemRecord> LoadItemsByKeyword(string whereTxt, string ResType)
    {
        List<ItemRecord> gets = new List<ItemRecord>();

        string sqlText = String.Empty;

        if (ResType.ToLower().Equals(StringResources.bin(205984348)))
        {
            if (whereTxt.ToLower().Equals(StringResources.bin(205984338)))
            {
                sqlText = StringResources.bin(205958463);
            }
            else
            {
                sqlText = StringResources.bin(205958613);
                sqlText = String.Format(sqlText, EscapeSql(whereTxt));
            }
        }
        else
        {
            sqlText = StringResources.bin(205958270);
            sqlText =string.Format(sqlText,EscapeSql(ResType), EscapeSql(whereTxt));
        }

        DataTable dt = MySqlHelper.QueryTable(sqlText);


        String strUserName = "";
        String strCurName = "";
        String strReceiveAt;
        Image photo = null;
    
        foreach (DataRow row in dt.Rows)
        {
            strUserName = Convert.ToString(row[0]);
            strCurName=Convert.ToString(row[1]);
            strReceiveAt = Convert.ToString(row[2]);

                photo = null;
                if (!Convert.IsDBNull(row[3]))
                {
                    try
                    {
                        photo = ImageHelper.ReadImageFromRow(row, 3);

                        if (photo != null)
                        {
                            photo = ImageHelper.ScaleToFit(photo, 42f, 42f);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteLogWithException(StringResources.bin(205957932),ex.Message,ex);
                        photo = null;
                    }
                }

                gets.Add
                    (new ItemRecord(
                      strUserName
                      , StringResources.bin(205993262)
                      , strCurName
                      , strReceiveAt
                      , photo
                    , string.Empty
                    , -1
                    , -1
                    ));
            }
        return gets;
    }
}
