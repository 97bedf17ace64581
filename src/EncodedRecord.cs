/*
 * Parses a hex-encoded status-report PDU string into a StatusReport record holding the recipient
 * number, message reference, two time stamps and a delivery status. One offset walks forward
 * through the string, two hex characters per octet: service-centre info, first octet, message
 * reference, recipient address, two 7-octet time stamps, and finally the status octet. All parsing
 * happens in the constructor, and the getters only return the stored fields.
 */
using System;
using System.Globalization; //NumberStyles

public sealed class EncodedRecord : RecordBase
{
    public EncodedRecord(String Data, int index, String Phone)
        : base(RecordKind.StatusReport, index, Phone)
    {
        ServiceCentreTime = DateTime.MinValue;
        DischargeTime = DateTime.MinValue;

        String number, stamp, digits;
        int i;
        // The first octet counts the service-centre address octets; (n + 1) * 2 hex characters
        // skip that count octet plus the address, so "07" skips 16 characters.
        int offset = Int16.Parse(Data.Substring(0, 2), NumberStyles.HexNumber);
        offset = (offset + 1) * 2;  //skip Service Center, (1 + offset) * 2.
        offset += 2;  //skip SMS-DELIVER flags.
        MessageReference = Int16.Parse(Data.Substring(offset, 2), NumberStyles.HexNumber);
        offset += 2;  //skip the message reference. 
        // The recipient length counts digits, not octets, so the loop below steps through hex
        // characters two at a time up to that digit count.
        int addressLength = Int16.Parse(Data.Substring(offset, 2), NumberStyles.HexNumber);
        // +4 skips the length octet and the type-of-address octet, which is read below at offset +
        // 2.
        int addressStart = offset + 4;
        number = "";
        for (i = 0; i < addressLength; i += 2)
        {
            // Each octet stores its two digits swapped: "2143" yields "1234".
            number += Data[addressStart + i + 1] + "" + Data[addressStart + i];
        }
        // Only an international number (type of address 0x91) takes the '+'.
        number = (Data.Substring(offset + 2, 2) == "91" ? "+" : "") + number;
        // An odd digit count is padded with a trailing F; 11 digits read 12 characters, and
        // raising addressLength to 12 makes the next offset land past the padding.
        if (number[number.Length - 1] == 'F')
        {
            number = number.Substring(0, number.Length - 1);
            addressLength++;
        }
        offset = addressStart + addressLength;
        // Each time stamp is six nibble-swapped octets (two-digit year, month, day, hour, minute,
        // second) followed by a time-zone octet that is never read.
        stamp = Data.Substring(offset, 12);
        digits = "";
        for (i = 0; i < 12; i += 2)
        {
            digits = digits + stamp.Substring(i + 1, 1) + stamp.Substring(i, 1);
        }
        // The year is 2000 plus the two digits. A non-digit nibble makes Int16.Parse throw, and an
        // out-of-range field makes the DateTime constructor throw, so no record is built.
        ServiceCentreTime = new DateTime(Int16.Parse(digits.Substring(0, 2)) + 2000,
            Int16.Parse(digits.Substring(2, 2)), Int16.Parse(digits.Substring(4, 2)),
            Int16.Parse(digits.Substring(6, 2)), Int16.Parse(digits.Substring(8, 2)),
            Int16.Parse(digits.Substring(10, 2)));
        // 14 is the 12 characters read plus 2 for the skipped time-zone octet.
        offset += 14;
        stamp = Data.Substring(offset, 12);
        digits = "";
        for (i = 0; i < 12; i += 2)
        {
            digits = digits + stamp.Substring(i + 1, 1) + stamp.Substring(i, 1);
        }
        DischargeTime = new DateTime(Int16.Parse(digits.Substring(0, 2)) + 2000,
            Int16.Parse(digits.Substring(2, 2)), Int16.Parse(digits.Substring(4, 2)),
            Int16.Parse(digits.Substring(6, 2)), Int16.Parse(digits.Substring(8, 2)),
            Int16.Parse(digits.Substring(10, 2)));
        offset += 14;
        // Status ranges (GSM 03.40): 0x00-0x1F delivered, 0x20-0x3F temporary error with the SC
        // still trying, 0x40-0x5F permanent error, 0x60-0x7F temporary error with the SC stopped
        // (no further attempt, so not delivered either).
        int statusOctet = Int16.Parse(Data.Substring(offset, 2), NumberStyles.HexNumber);
        // Masking with 96 (0x60) keeps only bits 5 and 6, so exactly one of the four checks
        // matches; 0x41 & 0x60 = 0x40 gives Undelivered with "Not Delivered".
        if ((statusOctet & 96) == 0)
        {
            Status = RecordStatus.Ok;
            StatusText = "Message received OK";
        }
        if ((statusOctet & 96) == 64)
        {
            Status = RecordStatus.Undelivered;
            StatusText = "Not Delivered";
        }
        if ((statusOctet & 96) == 32)
        {
            Status = RecordStatus.TempError;
            StatusText = "Status Updated";
        }
        if ((statusOctet & 96) == 96)
        {
            Status = RecordStatus.Undelivered;
            StatusText = "Cancelled";
        }
        Recipient = number;
        // The report's own times are held in ServiceCentreTime and DischargeTime, and RecordTime
        // is left at its default.
        RecordTime = default(DateTime);
    }

    public DateTime GetServiceCentreTime() { return ServiceCentreTime; }
    public DateTime GetDischargeTime() { return DischargeTime; }
    public RecordStatus GetStatus() { return Status; }

    protected internal DateTime ServiceCentreTime, DischargeTime;
    protected internal RecordStatus Status;
}
