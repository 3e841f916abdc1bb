/*
 * Wraps one backup by turning its raw timestamp string into a readable label, and keeps the
 * backup's folder name and a selection flag that BupSubject reads to decide which backups a
 * command acts on.
 */
namespace Ralroro.ManageAutoBackups
{
    public class BupDateTime
    {
        private static readonly string[] mons =
        {
            "January", "February", "March", "April", "May", "June", "July", "August", "September", "October",
            "November", "December"
        };

        public BupDateTime(string rawDate, string folder)
        {
            // Reads fixed character positions: year 0–3, month 5–6, day 8–9, hour 11–12, minute
            // 14–15 and second 17–18; the characters between them are not checked.
            DispValue = $"{dayFromStr(rawDate.Substring(8, 2))} {monthFromStr(rawDate.Substring(5, 2))} {rawDate.Substring(0, 4)} {rawDate.Substring(11, 2)}:{rawDate.Substring(14, 2)}:{rawDate.Substring(17, 2)}";
            FolderValue = folder;
        }

        public string DispValue { get; set; }
        public string FolderValue { get; set; }
        public bool IsSelected { get; set; }

        private string monthFromStr(string monNum)
        {
            // For example, "03" parses to 3 and maps to mons[2], "March"; text that is not a
            // number gives "???".
            if (!int.TryParse(monNum, out var monInd)) return "???";
            return (mons[monInd-1]);
        }

        private string dayFromStr(string dayNum)
        {
            if (!int.TryParse(dayNum, out var day)) return (dayNum);
            // Replaces the leading zero with a space so single-digit days keep a width of two, so
            // "07" becomes " 7" and then " 7th".
            if (day < 10) dayNum = " " + dayNum.Substring(1);
            switch (day)
            {
                case 1:
                case 21:
                case 31:
                    return dayNum + "st";
                case 2:
                case 22:
                    return dayNum + "nd";
                case 3:
                case 23:
                    return dayNum + "rd";
                default:
                    return dayNum + "th";
            }
        }
    }
}
