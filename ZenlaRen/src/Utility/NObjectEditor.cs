/*
 * Property-grid editor that edits a value in a modal NObjectForm dialog and returns the dialog's
 * output object.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;

namespace ZenlaRen.Utility
{
    [ EditorBrowsable( EditorBrowsableState.Never ) ]
    public class NObjectEditor : System.Drawing.Design.UITypeEditor
    {
        public NObjectEditor()
        {
        }

        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object inObj)
        {
            // The form receives the value being edited through m_ObjectIn.
            NObjectForm dlg = new NObjectForm( true );
            dlg.m_ObjectIn = inObj;

            System.Windows.Forms.DialogResult ret = dlg.ShowDialog();
            dlg.Dispose();

            // Cancel returns the original value unchanged; any other dialog result returns the
            // form's m_ObjectOut.
            if ( ret == System.Windows.Forms.DialogResult.Cancel )
                return inObj;

            return dlg.m_ObjectOut;
       }
    }

}
