using System;
using System.Globalization;

namespace PowerCam
{
    // Licence state: the licence Global decodes from reg.bin, else an evaluation that starts on first use
    public static class Register
    {
        private const int EVALUATION_DAYS = 30;
        private const string DATE_FORMAT = "yyyy-MM-dd";

        // 9999 when registered, else the days of evaluation left, or -1 when expired.
        public static int CheckExpireDate()
        {
            int result = (Global.RegisterFree == 1) ? 9999 : EvaluationDaysLeft();
            Global.IsExpired = (result == -1);
            return result;
        }

        public static bool RegisterTest()
        {
            return Global.RegisterFree == 1;
        }

        // The first-use and last-use dates are kept in the user's settings, section "evaluation".
        private static int EvaluationDaysLeft()
        {
            string today = DateTime.Today.ToString(DATE_FORMAT, CultureInfo.InvariantCulture);
            string firstUse = FsRegistry.GetSetting("evaluation", "firstUse", "");
            string lastUse = FsRegistry.GetSetting("evaluation", "lastUse", "");
            if (firstUse == "" && lastUse == "")
            {
                // First use starts the evaluation.
                firstUse = today;
                lastUse = today;
                FsRegistry.SaveSetting("evaluation", "firstUse", firstUse);
            }
            DateTime first, last;
            // An unreadable or missing date, or a clock set back before either date, ends it.
            if (!TryParseDate(firstUse, out first) || !TryParseDate(lastUse, out last)
                || DateTime.Today < first || DateTime.Today < last)
            {
                return -1;
            }
            FsRegistry.SaveSetting("evaluation", "lastUse", today);
            int daysLeft = EVALUATION_DAYS - (DateTime.Today - first).Days;
            return (daysLeft > 0) ? daysLeft : -1;
        }

        private static bool TryParseDate(string text, out DateTime date)
        {
            return DateTime.TryParseExact(text, DATE_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
        }
    }
}
