/*
 * Holds a three-part schema version built from numbers or from a dotted string, prints it back
 * without culture, and compares versions by value through Equals, GetHashCode and the operators.
 */
using System;
using System.Globalization;

namespace Melleren.Common
{
    /// <summary>
    /// Version of a database schema, "Major.Minor.Release" (SysVars rows DBVerMajor, DBVerMinor,
    /// DBVerRelease). Two versions are equal when all three numbers are equal.
    /// </summary>
    public class DbVersionInfo
    {
        private readonly int _majorVersion;
        private readonly int _minorVersion;
        private readonly int _release;

        public DbVersionInfo(int majorVersion, int minorVersion, int release)
        {
            _majorVersion = majorVersion;
            _minorVersion = minorVersion;
            _release = release;
        }

        /// <summary>
        /// Reads "M.m.r". A missing or empty part (the database may give "3..14") counts as 0.
        /// </summary>
        public DbVersionInfo(string version)
        {
            // A null string splits as empty, giving one empty part, so all three numbers become 0;
            // parts past the third are ignored.
            string[] parts = (version ?? string.Empty).Split('.');
            _majorVersion = ParsePart(parts, 0);
            _minorVersion = ParsePart(parts, 1);
            _release = ParsePart(parts, 2);
        }

        private static int ParsePart(string[] parts, int index)
        {
            int value;
            // The index check covers strings with fewer than three parts, e.g. "3.x" gives 3.0.0,
            // because "x" fails to parse.
            if (index < parts.Length && int.TryParse(parts[index].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                return value;
            return 0;
        }

        public int MajorVersion
        {
            get { return _majorVersion; }
        }

        public int MinorVersion
        {
            get { return _minorVersion; }
        }

        public int Release
        {
            get { return _release; }
        }

        public string Version
        {
            // Invariant formatting keeps the digits plain in every culture, so the text reads back
            // through the string constructor, e.g. 1.4.1.
            get { return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}", _majorVersion, _minorVersion, _release); }
        }

        public override string ToString()
        {
            return Version;
        }

        public override bool Equals(object obj)
        {
            DbVersionInfo other = obj as DbVersionInfo;
            return !ReferenceEquals(other, null)
                && other._majorVersion == _majorVersion
                && other._minorVersion == _minorVersion
                && other._release == _release;
        }

        public override int GetHashCode()
        {
            // Equal versions always hash alike; the shifts spread the parts apart, e.g. 1.4.1
            // gives 1048576 ^ 4096 ^ 1 = 1052673.
            return (_majorVersion << 20) ^ (_minorVersion << 10) ^ _release;
        }

        public static bool operator ==(DbVersionInfo a, DbVersionInfo b)
        {
            // Two nulls are equal and a null left side equals nothing else; a null right side
            // reaches Equals, which returns false.
            if (ReferenceEquals(a, null))
                return ReferenceEquals(b, null);
            return a.Equals(b);
        }

        public static bool operator !=(DbVersionInfo a, DbVersionInfo b)
        {
            return !(a == b);
        }
    }
}
