using System;
using System.Collections.Generic;

namespace Melleren.Common
{
    /// <summary>
    /// One plant of a database, as listed for opening. List boxes bind to Name and PlantGuid.
    /// </summary>
    public class PlantListItem
    {
        private Guid _plantGuid;
        private string _name;
        private string _description;

        public Guid PlantGuid
        {
            get { return _plantGuid; }
            set { _plantGuid = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public override string ToString()
        {
            return _name;
        }
    }

    /// <summary>
    /// The plants of a database by their Guid.
    /// </summary>
    public class PlantListDictionary : Dictionary<Guid, PlantListItem>
    {
    }
}
