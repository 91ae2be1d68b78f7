using System;

namespace Melleren.Common
{
    /// <summary>
    /// Name and size of a database. A maximum size of 0 means no known size limit.
    /// </summary>
    public class DbMetaInfo
    {
        private readonly string _name;
        private readonly double _sizeMB;
        private readonly double _maxSizeMB;

        public DbMetaInfo(string name, double sizeMB, double maxSizeMB)
        {
            _name = name;
            _sizeMB = sizeMB;
            _maxSizeMB = maxSizeMB;
        }

        public string Name
        {
            get { return _name; }
        }

        public bool HasSizeLimit
        {
            get { return _maxSizeMB > 0; }
        }

        public double SizeGB
        {
            get { return _sizeMB / 1024d; }
        }

        public double MaxSizeGB
        {
            get { return _maxSizeMB / 1024d; }
        }

        /// <summary>
        /// Used space as a percentage of the limit; 0 when there is no limit.
        /// </summary>
        public double SpaceUsedInPercent()
        {
            return HasSizeLimit ? _sizeMB * 100d / _maxSizeMB : 0d;
        }
    }
}
