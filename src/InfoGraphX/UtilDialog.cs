using System;
using System.Windows.Forms;

using MindFusion.Diagramming;

namespace InfoGraphX
{
    public static class UtilDialog
    {
        /// <summary>
        /// Prompts the user to save the current document if changes were made prior to a important action.
        /// </summary>
        /// <param name="e">The e.</param>

        public static void AskToSaveData(System.Windows.Forms.FormClosingEventArgs e)
        {


            // only ask to save if the data has changed
            if (!Project.NeedsSaving())
            {
                return;
            }

            String question = "Would you like to save the document ";
            question += Project.ReadFileName() + "?";
            DialogResult result = MessageBox.Show(question, "Save Project?",
                               MessageBoxButtons.YesNoCancel,
                               MessageBoxIcon.Question);
            if (result == DialogResult.No)
            {
                return;
            }

            // There is no return here, but the Yes check below is false, so nothing more runs.
            if (result == DialogResult.Cancel)
            {
                e.Cancel = true;
            }

            if (result == DialogResult.Yes)
            {
                if (Project.IsKnown())
                {//quicksave
                    UtilIO.QuickSave();
                }
                else
                {
                    UtilIO.Save(e);
                }
            }


        }

        /// <summary>
        /// Prompts the user to save the current document if changes were made prior to a important action.
        /// </summary>
        public static Boolean AskToSaveData()
        {


            // only ask to save if the data has changed
            if (!Project.NeedsSaving())
            {
                return true;
            }

            String question = "Would you like to save the document ";
            question += Project.ReadFileName() + "?";
            DialogResult result = MessageBox.Show(question, "Save Project?",
                               MessageBoxButtons.YesNoCancel,
                               MessageBoxIcon.Question);
            if (result == DialogResult.No)
            {
                return true;
            }

            if (result == DialogResult.Cancel)
            {
                return false;
            }

            if (result == DialogResult.Yes)
            {
                if (Project.IsKnown())
                {//quicksave
                    UtilIO.QuickSave();
                    return true;
                }
                else
                {
                    // Declining or failing the Save As dialog returns false, just like Cancel.
                    bool saveresult = UtilIO.SaveAs();
                    if (saveresult)
                    {
                        return true;
                    }
                    else
                    {
                        return false;

                    }
                }
            }

            // Only reached for a result other than Yes, No or Cancel.
            return false;

        }


        



    }
}
