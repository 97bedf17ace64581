using System;
using System.Globalization; //NumberStyles

/// <summary>
/// Parses a status report held as a hex string. Malformed or short data throws from Substring or
/// Parse, and nothing here catches it.
/// </summary>
public sealed class EncodedRecord : RecordBase
{
    public EncodedRecord(String Data, int index, String Phone)
        : base(RecordKind.StatusReport, index, Phone)
    {
        IssueDate = DateTime.MinValue;
        ExpiryDate = DateTime.MinValue;

        String temp, temp2, temp3;
        int i;
        // Offsets count hex characters, two per octet. The first octet is the service-centre
        // length in octets, so (len + 1) * 2 skips it together with its own length octet, e.g. 07
        // gives 16.
        int len = Int16.Parse(Data.Substring(0, 2), NumberStyles.HexNumber);
        len = (len + 1) * 2;  //skip Service Center, (1 + len) * 2.
        len += 2;  //skip SMS-DELIVER flags.
        uq = Int16.Parse(Data.Substring(len, 2), NumberStyles.HexNumber);
        len += 2;  //skip poud_id. 
        int poud_len = Int16.Parse(Data.Substring(len, 2), NumberStyles.HexNumber);
        int poud_start = len + 4;
        temp = "";
        for (i = 0; i < poud_len; i += 2)
        {
            // Address digits come in swapped pairs, e.g. "2143" reads as "1234".
            temp += Data[poud_start + i + 1] + "" + Data[poud_start + i];
        }
        // Only an international number (type of address 0x91) takes the '+'.
        temp = (Data.Substring(len + 2, 2) == "91" ? "+" : "") + temp;
        // An odd digit count ends in a pad 'F'. Dropping it and counting one more keeps the next
        // offset on an octet boundary.
        if (temp[temp.Length - 1] == 'F')
        {
            temp = temp.Substring(0, temp.Length - 1);
            poud_len++;
        }
        len = poud_start + poud_len;
        // Each timestamp is 7 octets. The first 6 are read as swapped YYMMDDhhmmss with years
        // taken as 2000+, and += 14 also skips the seventh.
        temp2 = Data.Substring(len, 12);
        temp3 = "";
        for (i = 0; i < 12; i += 2)
        {
            temp3 = temp3 + temp2.Substring(i + 1, 1) + temp2.Substring(i, 1);
        }
        IssueDate = new DateTime(Int16.Parse(temp3.Substring(0, 2)) + 2000,
            Int16.Parse(temp3.Substring(2, 2)), Int16.Parse(temp3.Substring(4, 2)),
            Int16.Parse(temp3.Substring(6, 2)), Int16.Parse(temp3.Substring(8, 2)),
            Int16.Parse(temp3.Substring(10, 2)));
        len += 14;
        temp2 = Data.Substring(len, 12);
        temp3 = "";
        for (i = 0; i < 12; i += 2)
        {
            temp3 = temp3 + temp2.Substring(i + 1, 1) + temp2.Substring(i, 1);
        }
        ExpiryDate = new DateTime(Int16.Parse(temp3.Substring(0, 2)) + 2000,
            Int16.Parse(temp3.Substring(2, 2)), Int16.Parse(temp3.Substring(4, 2)),
            Int16.Parse(temp3.Substring(6, 2)), Int16.Parse(temp3.Substring(8, 2)),
            Int16.Parse(temp3.Substring(10, 2)));
        len += 14;
        // Status ranges (GSM 03.40): 0x00-0x1F delivered, 0x20-0x3F temporary error with the SC
        // still trying, 0x40-0x5F permanent error, 0x60-0x7F temporary error with the SC stopped
        // (no further attempt, so not delivered either).
        int poid = Int16.Parse(Data.Substring(len, 2), NumberStyles.HexNumber);
        if ((poid & 96) == 0)
        {
            Status = RecordStatus.Ok;
            uv = "Message received OK";
        }
        if ((poid & 96) == 64)
        {
            Status = RecordStatus.Undelivered;
            uv = "Not Delivered";
        }
        if ((poid & 96) == 32)
        {
            Status = RecordStatus.TempError;
            uv = "Status Updated";
        }
        if ((poid & 96) == 96)
        {
            Status = RecordStatus.Undelivered;
            uv = "Cancelled";
        }
        uu = temp;
        us = default(DateTime);
    }

    public DateTime GetIssueDate() { return IssueDate; }
    public DateTime GetExpiryDate() { return ExpiryDate; }
    public RecordStatus GetStatus() { return Status; }

    protected internal DateTime IssueDate, ExpiryDate;
    protected internal RecordStatus Status;
}
