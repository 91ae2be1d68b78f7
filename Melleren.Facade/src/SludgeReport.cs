/*
 * Holds one sludge analysis for a single day. It stores four percentages: dry matter of the fresh
 * substance, and organic dry matter, total nitrogen and total phosphorus of the dry matter. Every
 * other property converts these on the fly into percent of fresh substance, kilograms per tonne or
 * phosphorus pentoxide, and each setter converts back and writes the stored percentage. A stored
 * value of -1 marks a value not yet entered. The Is...Valid methods and CheckReport test the
 * stored values against the range 0 to 100, and every check also requires a valid dry-matter
 * value.
 */
using System;

using Melleren.Common;
using Obrotro.Math;
using Melleren.Common.Data;
using Melleren.DataAccess;

namespace Melleren.Facade
{
    public class SludgeReport
    {
        /// <summary>
        /// Factor that converts total phosphorus into P2O5; SludgeReportSystem also uses it for
        /// averaged values.
        /// </summary>
        public const double P2O5PerPges = 2.29;
        /// <summary>
        /// A percentage times 10 gives kilograms per tonne: 4 % is 40 kg/t.
        /// </summary>
        private const double KgPerTonne = 10.0;

        #region fields
        private DateTime m_Date = DateTime.MinValue;

        /// <summary>
        /// -1.0 means not entered: it fails IsTsValid, the other checks skip it, and
        /// SludgeReportSystem stores it as an empty value.
        /// </summary>
        private double m_TsPercentFs = -1.0;

        private double m_OtsPercentTs = -1.0;

        private double m_NgesPercentTs = -1.0;

        private double m_PgesPercentTs = -1.0;
        #endregion fields

        #region constructors

        /// <summary>
        /// Only the calendar day is kept, here and in the Date setter, so readings taken at
        /// different times of one day share a report.
        /// </summary>
        public SludgeReport(DateTime dt)
        {
            m_Date = dt.Date;
        }
        #endregion constructors

        #region properties
        public DateTime Date
        {
            get { return m_Date; }
            set { m_Date = value.Date; }
        }

        public double TsPercentFs
        {
            get { return m_TsPercentFs; }
            set { m_TsPercentFs = value; }
        }

        public double TsFs
        {
            get { return TsPercentFs * KgPerTonne; }
            set { TsPercentFs = value / KgPerTonne; }
        }

        /// <summary>
        /// Converts through the dry-matter share: 4 % dry matter with 60 % organic share gives 60 ×
        /// 0.04 = 2.4 % of the fresh substance. The setter divides by the current TsPercentFs, so
        /// TS must be set first; a TS of 0 makes the result infinite or NaN.
        /// </summary>
        public double OtsPercentFs
        {
            get { return OtsPercentTs * (TsPercentFs / 100.0); }
            set { OtsPercentTs = value * (100.0 / TsPercentFs); }
        }

        /// <summary>
        /// 2.4 % of fresh substance gives 24 kg per tonne.
        /// </summary>
        public double OtsFs
        {
            get { return OtsPercentFs * KgPerTonne; }
            set { OtsPercentFs = value / KgPerTonne; }
        }

        public double OtsPercentTs
        {
            get { return m_OtsPercentTs; }
            set { m_OtsPercentTs = value; }
        }

        public double OtsTs
        {
            get { return OtsPercentTs * KgPerTonne; }
            set { OtsPercentTs = value / KgPerTonne; }
        }

        /// <summary>
        /// Same conversion as OtsPercentFs, applied to total nitrogen.
        /// </summary>
        public double NgesPercentFs
        {
            get { return NgesPercentTs * (TsPercentFs / 100.0); }
            set { NgesPercentTs = value * (100.0 / TsPercentFs); }
        }

        public double NgesFs
        {
            get { return NgesPercentFs * KgPerTonne; }
            set { NgesPercentFs = value / KgPerTonne; }
        }

        public double NgesPercentTs
        {
            get { return m_NgesPercentTs; }
            set { m_NgesPercentTs = value; }
        }

        public double NgesTs
        {
            get { return NgesPercentTs * KgPerTonne; }
            set { NgesPercentTs = value / KgPerTonne; }
        }

        /// <summary>
        /// Same conversion as OtsPercentFs, applied to total phosphorus.
        /// </summary>
        public double PgesPercentFs
        {
            get { return PgesPercentTs * (TsPercentFs / 100.0); }
            set { PgesPercentTs = value * (100.0 / TsPercentFs); }
        }

        public double PgesFs
        {
            get { return PgesPercentFs * KgPerTonne; }
            set { PgesPercentFs = value / KgPerTonne; }
        }

        public double PgesPercentTs
        {
            get { return m_PgesPercentTs; }
            set { m_PgesPercentTs = value; }
        }

        
        public double PgesTs
        {
            get { return PgesPercentTs * KgPerTonne; }
            set { PgesPercentTs = value / KgPerTonne; }
        }

        /// <summary>
        /// Example: 2 % total phosphorus in the dry matter gives 2 × 2.29 = 4.58 % P2O5. The P2O5
        /// setters divide by the same factor and store a phosphorus value.
        /// </summary>
        public double P2O5PercentFs
        {
            get { return PgesPercentFs * P2O5PerPges; }
            set { PgesPercentFs = value / P2O5PerPges; }
        }

        public double P2O5Fs
        {
            get { return PgesFs * P2O5PerPges; }
            set { PgesFs = value / P2O5PerPges; }
        }

        public double P2O5PercentTs 
        {
            get { return PgesPercentTs * P2O5PerPges; }
            set { PgesPercentTs = value / P2O5PerPges; }
        }

        public double P2O5Ts
        {
            get { return PgesTs * P2O5PerPges; }
            set { PgesTs = value / P2O5PerPges; }
        }
        #endregion properties

        public bool IsTsValid()
        {
            return IsPercent(m_TsPercentFs);
        }

        /// <summary>
        /// A negative value means not entered and is accepted; any other value must lie between 0
        /// and 100. A valid dry-matter value is required in every case, because the fresh-substance
        /// conversions depend on it.
        /// </summary>
        public bool IsOtsValid()
        {
            return IsTsValid() && ((m_OtsPercentTs < 0.0) || IsPercent(m_OtsPercentTs));
        }

        public bool IsNgesValid()
        {
            return IsTsValid() && ((m_NgesPercentTs < 0.0) || IsPercent(m_NgesPercentTs));
        }

        public bool IsPgesValid()
        {
            return IsTsValid() && ((m_PgesPercentTs < 0.0) || IsPercent(m_PgesPercentTs));
        }

        /// <summary>
        /// P2O5 has no stored value of its own, so it is valid exactly when total phosphorus is.
        /// </summary>
        public bool IsP2O5Valid()
        {
            return IsPgesValid();
        }

        /// <summary>
        /// Returns the first failure in the order TS, oTS, Nges, Pges. Each later check also
        /// requires a valid TS, so a bad TS value is the one reported. A report that passes keeps
        /// the Unknown code with NoError level.
        /// </summary>
        public ValidationResult CheckReport()
        {
            ValidationResult vr = new ValidationResult(ValidatinResultCode.Unknown, string.Empty, ErrorLevel.NoError);

            if (!IsTsValid())
            {
                vr.level = ErrorLevel.Error;
                vr.code = ValidatinResultCode.SludgeRepInvTS;
                vr.text = Strings.Find(vr.code);
                return vr;
            }
            else if (!IsOtsValid())
            {
                vr.level = ErrorLevel.Error;
                vr.code = ValidatinResultCode.SludgeRepInvOTS;
                vr.text = Strings.Find(vr.code);
                return vr;
            }
            else if (!IsNgesValid())
            {
                vr.level = ErrorLevel.Error;
                vr.code = ValidatinResultCode.SludgeRepInvNges;
                vr.text = Strings.Find(vr.code);
                return vr;
            }
            if (!IsPgesValid())
            {
                vr.level = ErrorLevel.Error;
                vr.code = ValidatinResultCode.SludgeRepInvPges;
                vr.text = Strings.Find(vr.code);
                return vr;
            }
            return vr;
        }

        /// <summary>
        /// Both bounds are inclusive, so 0 and 100 count as valid.
        /// </summary>
        private bool IsPercent(double d)
        {
            return d >= 0 && d <= 100;
        }
    }    
}
