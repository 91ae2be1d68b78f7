using System;

namespace Melleren.Facade
{
    /// <summary>
    /// Ermöglicht das Markieren von aufzurufenden Methoden mit den notwendigen Berechtigungen.
    /// Diese 'Permissions' müssen AppRoleInfos definiert sein, deren Name der category
    /// des Attributs entspricht.
    /// </summary>
    public class PermissionAttribute : System.Attribute
    {
        private string m_Category;
        private string m_Description;
        private bool m_Default;

        /// <summary>
        /// The category is meant to match the name of an AppRoleInfos entry. defValue is stored as
        /// the default permission value.
        /// </summary>
        public PermissionAttribute(string category, string description, bool defValue)
        {
            m_Category = category;
            m_Default = defValue;
            m_Description = description;
        }

        #region public Eigenschaften
        public string Category
        {
            get { return m_Category; }
        }

        public string Description
        {
            get { return m_Description; }
        }

        public bool Default
        {
            get { return m_Default; }
        }
        #endregion
    }
}
