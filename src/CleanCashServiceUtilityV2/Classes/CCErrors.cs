using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace CleanCashServiceUtilityV2.Classes
{
    /// <summary>
    /// One error line of the unit's log.
    /// </summary>
    internal class CCError
    {
        public String ErrorDate { get; set; }
        public String ErrorTime { get; set; }
        public String ErrorHexNumber { get; set; }
        public String ErrorText { get; set; }
    }

    /// <summary>
    /// The errors of a log as the unit sends it: "POS=&lt;register ids&gt;", one line
    /// "yyyy-MM-dd;HH:mm:ss;&lt;code&gt;" per error, then "### END ###". The reader keeps the LF
    /// that follows each line's CR, so the lines are split on it; other lines are skipped.
    /// </summary>
    internal class CCErrors
    {
        private static readonly Regex ErrorLineRegex = new Regex(@"^(?<Date>\d{4}-\d{2}-\d{2});(?<Time>\d{2}:\d{2}:\d{2});(?<Code>[0-9A-Fa-f]+)$", RegexOptions.Compiled);

        private readonly List<CCError> _errors = new List<CCError>();

        public List<CCError> Errors { get { return _errors; } }

        /// <summary>
        /// ErrorText is the resource text for the code in the current language, "" when the code
        /// has none.
        /// </summary>
        public CCErrors(String Log, CCommon Common)
        {
            if (String.IsNullOrEmpty(Log)) return;

            foreach (String line in Log.Split('\n'))
            {
                Match m = ErrorLineRegex.Match(line.Trim());
                if (!m.Success) continue;

                String code = m.Groups["Code"].Value;
                _errors.Add(new CCError
                {
                    ErrorDate = m.Groups["Date"].Value,
                    ErrorTime = m.Groups["Time"].Value,
                    ErrorHexNumber = code,
                    ErrorText = Common.resourceManager.GetString(code) ?? ""
                });
            }
        }
    }
}
