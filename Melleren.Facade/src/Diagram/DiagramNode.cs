using System;
using ZenlaRen.Diagram;

namespace Melleren.Facade.Diagram
{
    /// <summary>
    /// Base of the plant symbols and links: the one way all of them write a node's text. A node's
    /// BoxText holds the shown label, a '\0' separator and the property text (e.g. the key of the
    /// symbol a label belongs to), so sub shapes are found again by their property text.
    /// </summary>
    public abstract class DiagramNode
    {
        #region Textbehandlung für Shapes

        /// <summary>
        /// Replaces only the label: "Pump\0P1" with "Valve" gives "Valve\0P1".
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
        /// Replaces everything after the first '\0' and always writes the separator.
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
                return node.BoxText.Substring(pos + 1, node.BoxText.Length - pos - 1);
            }

            // No separator means no property text.
            return string.Empty;
        }

        #endregion

        /// <summary>
        /// Is the node a sub shape of this one that can be moved on its own (e.g. the label of a
        /// flow link)? Classes with such sub shapes override this.
        /// </summary>
        internal virtual bool IsMovableSubShape(NNode node)
        {
            return false;
        }

        /// <summary>
        /// Deselects the movable sub shapes; classes with such sub shapes override this.
        /// </summary>
        internal virtual void DeselectMovableSubShapes()
        {
        }
    }
}
