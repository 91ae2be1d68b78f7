using System;
using ZenlaRen.Diagram;
using Melleren.DataObject;
using ZenlaRen.DiagramInterfaces;
using Melleren.Base;
using Janus.Windows.UI.Docking;
using Melleren.Documents;
using Melleren.DataObject.Base;
using Melleren.DataObject.Properties;

namespace Melleren
{
    /// <summary>
    /// Klasse, die von allen Shapes aus der Klasse DiagramNode 
    /// zur einheitlichen Text-Schreibweise ableitet
    /// </summary>
    internal class DiagramNode
    {    
        #region Textbehandlung für Shapes

        /// <summary>
        /// BoxText holds the main label, a '\0' separator and the property text. This replaces only
        /// the label: "Pump\0P1" with "Valve" gives "Valve\0P1". BoxText must not be null.
        /// </summary>
        internal static void SetShapeText(NNode node, string text)
        {
            int pos = node.BoxText.IndexOf('\0');
            if (pos >= 0)
            {
                node.BoxText = text + node.BoxText.Substring(pos, node.BoxText.Length - pos);
            }
            else
            {
                node.BoxText = text;
            }
        }

        internal static string GetShapeText(NNode node)
        {
            int pos = node.BoxText.IndexOf('\0');
            if (pos >= 0)
            {
                return node.BoxText.Substring(0, pos);
            }
            else
            {
                return node.BoxText;
            }
        }

        /// <summary>
        /// Replaces everything after the first '\0' and always writes the separator, so an empty
        /// prop turns "Pump" into "Pump\0".
        /// </summary>
        internal static void SetShapePropertyText(NNode node, string prop)
        {
            string maintxt = GetShapeText(node);
            node.BoxText = maintxt + '\0' + prop;
        }

        internal static string GetShapePropertyText(NNode node)
        {
            int pos = node.BoxText.IndexOf('\0');
            if (pos >= 0 && node.BoxText.Length > 1)
            {
                // For "Pump\0P1", pos is 4 and the length is 7, so the 2 characters from index 5
                // give "P1".
                return node.BoxText.Substring(pos + 1, node.BoxText.Length - pos - 1);
            }

            // No separator means no property text.
            return string.Empty;
        }


        #endregion

        /// <summary>
        /// Taken from the current application when this helper is created.
        /// </summary>
        MellerenApplication app = MellerenApplication.Current;

        /// <summary>
        /// Schemadarstellung aktualisieren.
        /// </summary>
        protected void RefreshDiagramControl()
        {
            // Only a plant schema page in front is redrawn; with any other page selected nothing
            // happens.
            if ( app.Panels.ContentPanel.SelectedDocumentPage is PlantShemaPage )
            {
                PlantShemaPage page = ( PlantShemaPage ) app.Panels.ContentPanel.SelectedDocumentPage;
                page.PlantSchema.Refresh();
            }
        }

        /// <summary>
        /// Is the node a movable sub shape? 
        /// Tresholds on StandardNode are an example for a movable subshape.
        /// By default, this method returns false. The method must be
        /// overridden in the parent class of a movable sub shape.
        /// </summary>
        /// <param name="node">
        /// </param>
        /// <returns>Returns wether the node is a movable subshape or not.</returns>
        internal virtual bool IsMovableSubShape(NNode node)
        {
            return false;
        }

        /// <summary>
        /// Deselects movable sub shapes. There must be any method in classes 
        /// containing sub movable sub shapes because the schema could not
        /// determine that feature within every class on its own. The method must 
        /// be overridden in every class which has movable subshapes.
        /// </summary>
        internal virtual void DeselectMovableSubShapes()
        {
        }
    }
}
