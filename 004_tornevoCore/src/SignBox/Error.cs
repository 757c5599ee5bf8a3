/*
 * Keeps reference data for a signing device: a bag of eight status flags, a table that turns
 * numeric command protocol error codes into English messages, and a generic helper that pads and
 * then caps a list. None of the three refers to the others.
 */
using System.Collections.Generic;

namespace tornevo.Core.SignBox
{
    /// <summary>
    /// Plain bag of eight booleans, all false after construction. No code here sets them from any
    /// status value.
    /// </summary>
    public class FiscalStatus
    {
        public bool FiscalFileFull { get; set; }
        public bool MaxDailyInvoices { get; set; }
        public bool ReservedBit3 { get; set; }
        public bool ReservedBit4 { get; set; }
        public bool ReservedBit5 { get; set; }
        public bool SignatureOpen { get; set; }
        public bool DayOpen { get; set; }
        /// <summary>
        /// Declared last even though its name ends in 0. Declaration order has no effect on the
        /// values here.
        /// </summary>
        public bool ReservedBit0 { get; set; }
    }

    /// <summary>
    /// Only static members are declared. The class itself is not static, so it can still be
    /// instantiated, though it holds no instance state.
    /// </summary>
    public class Utils
    {
        /// <summary>
        /// Maps each code from 0 to 125 to a message, 126 entries in all, with 0 meaning success.
        /// The indexer throws KeyNotFoundException for a code outside the table, such as 126 or a
        /// negative number, while TryGetValue returns false instead. The field is public, static
        /// and not readonly, so every caller shares it and any change to it or its contents is seen
        /// everywhere.
        /// </summary>
        public static Dictionary<int, string> commandProtocolErrors = new()
        {
            { 0, "No errors - success" },
            { 1, "Wrong number of fields" },
            { 2, "Field too long" },
            { 3, "Field too small" },
            { 4, "Field fixed size mismatch" },
            { 5, "Field range or type check failed" },
            { 6, "Bad request code" },
            { 7, "FM Record Number" },
            { 8, "FM Record Type" },
            { 9, "Printing type bad" },
            { 10, "Cannot execute with day open" },
            { 11, "RTC programming requires jumper" },
            { 12, "RTC date or time invalid" },
            { 13, "No records in fiscal period" },
            { 14, "Device is busy in another task" },
            { 15, "No more header records allowed" },
            { 16, "Cannot execute with block open" },
            { 17, "Block not open" },
            { 18, "Bad data stream" },
            { 19, "Bad signature field" },
            { 20, "Z closure time limit" },
            { 21, "Z closure not found" },
            { 22, "Z closure record bad" },
            { 23, "User browsing in progress" },
            { 24, "Signature daily limit reached" },
            { 25, "Printer paper end detected" },
            { 26, "Printer is offline" },
            { 27, "Fiscal unit is offline" },
            { 28, "Fatal hardware error" },
            { 29, "Fiscal unit is full" },
            { 30, "No data passed for signature" },
            { 31, "Signature does not exist" },
            { 32, "Battery fault detected" },
            { 33, "Recovery in progress" },
            { 34, "Recovery only after CMOS reset" },
            { 35, "Real-Time Clock needs programming" },
            { 36, "Z closure date warning" },
            { 37, "Bad character in stream" },
            { 38, "FM Initialization fail" },
            { 39, "Filesystem failure" },
            { 40, "SD Disconnection" },
            { 41, "Invalid GSIS Key" },
            { 42, "Invalid data stream number" },
            { 43, "Invalid Issuer TIN" },
            { 44, "Invalid Client TIN" },
            { 45, "Wrong Checksum" },
            { 46, "Sign of data stream amounts is wrong" },
            { 47, "No daily signatures" },
            { 48, "Busy in clock synchronization from GSIS" },
            { 49, "Exceed RTC minutes" },
            { 50, "Same Header" },
            { 51, "Empty Header" },
            { 52, "Jumper is on" },
            { 53, "Wrong Clerk Index" },
            { 54, "Wrong Payment Index" },
            { 55, "Inactive Payment" },
            { 56, "Busy in payment" },
            { 57, "Payment does not allow changes" },
            { 58, "Open Cash In/Out transaction" },
            { 59, "Wrong Discount/Markup Index" },
            { 60, "Discount/Markup Limit" },
            { 61, "Zero Discount/Markup amount" },
            { 62, "BMP wrong data" },
            { 63, "Wrong BMP Index" },
            { 64, "Invalid VAT Rate" },
            { 65, "Wrong amount" },
            { 66, "Invalid sales operation" },
            { 67, "No more VAT Rates changes" },
            { 68, "Not Supported" },
            { 69, "Wrong BAUD Rate" },
            { 70, "Wrong Quantity" },
            { 71, "No transactions" },
            { 72, "Blank description" },
            { 73, "Busy in service operation" },
            { 74, "SD Full" },
            { 75, "Invalid SD" },
            { 76, "Format SD Fail" },
            { 77, "Cannot open SD File(WR)" },
            { 78, "Cannot Write SD File" },
            { 79, "Cannot open SD File(RD)" },
            { 80, "FM Communication failure" },
            { 81, "Negative total" },
            { 82, "Wrong Barcode data" },
            { 83, "Wrong state of sign procedure" },
            { 84, "Wrong Sign data" },
            { 85, "Invalid sign character" },
            { 86, "No data to sign" },
            { 87, "Memory allocation error" },
            { 88, "Cannot parse JSON" },
            { 89, "No transactions lines in JSON" },
            { 90, "No payment lines in JSON" },
            { 91, "Wrong JSON Classification category" },
            { 92, "Wrong JSON Classification Type" },
            { 93, "Wrong JSON Fuel code" },
            { 94, "Amounts of JSON transaction line do not match" },
            { 95, "Wrong JSON Measurement Unit" },
            { 96, "Wrong JSON Discount/Markup type" },
            { 97, "Wrong JSON Discount/Markup amount" },
            { 98, "Wrong JSON Exemption category" },
            { 99, "Wrong JSON Fee Category" },
            { 100, "Wrong JSON Payment type" },
            { 101, "Wrong JSON Payment EFTPOS TID" },
            { 102, "Wrong JSON Payment EFTPOS Transaction type" },
            { 103, "Wrong JSON Payment total" },
            { 104, "Wrong JSON Invoice UID" },
            { 105, "Wrong JSON Printing Device" },
            { 106, "Wrong JSON Request for token" },
            { 107, "Wrong JSON Invoice type" },
            { 108, "Wrong JSON Invoice number" },
            { 109, "Wrong JSON Invoice series" },
            { 110, "Wrong JSON Invoice total" },
            { 111, "Requested Invoice to Cancel invalid type" },
            { 112, "Requested Invoice to Cancel not found" },
            { 113, "Requested Invoice to Cancel zero total" },
            { 114, "Not send 10 Z to GSIS" },
            { 115, "Wrong JSON Payment EFTPOS Description" },
            { 116, "Wrong/Inactive EFTPOS Transaction Type" },
            { 117, "Wrong JSON Withholding Total" },
            { 118, "Wait FW Upgrade Confirmation" },
            { 119, "Pending Tokens exists" },
            { 120, "Not valid EFTPOS Payment Result data" },
            { 121, "Wrong Token information" },
            { 122, "No found tokens" },
            { 123, "Wrong EFTPOS POL Type" },
            { 124, "No EFTPOS SessionKey" },
            { 125, "Unauthorized" },
        };

        /// <summary>
        /// Appends value until the list has at least totalNumber entries, then cuts it to at most x
        /// entries, changing the list in place. For x of zero or more, the final count is
        /// min(max(count, totalNumber), x). Example: count 2, totalNumber 5 and x 3 give three
        /// appends to reach 5, then two removals, leaving the 2 originals plus one value. For
        /// reference types the same instance is appended each time.
        /// </summary>
        public static void AddItemsUntilTotalNumberIsX<T>(List<T> items, int totalNumber, int x,T value)
        {
            // Get the current count of items in the list
            int currentCount = items.Count;
        
            // Runs zero times when the list already has totalNumber or more items. A null list
            // fails earlier, at items.Count.
            while (currentCount < totalNumber)
            {
                // Add the specified value to the list
                items.Add(value);
                // The local counter stands in for items.Count and stays equal to it, because each
                // Add grows the list by exactly one.
                currentCount++;
            }
            
            // Trimming also applies when no padding took place: count 6, totalNumber 4 and x 3
            // remove three original items.
            if (currentCount > x)
            {
                // Removes everything from index x to the end, so the items at the front are kept.
                // A negative x makes RemoveRange throw ArgumentOutOfRangeException.
                items.RemoveRange(x, currentCount - x);
            }
        }
    }
}
