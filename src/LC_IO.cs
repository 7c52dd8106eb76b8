/*
 * Picks a modal form by module ID and shows it: one form for "LC305", one for "LC291", and a
 * general form for any other ID. Each form gets the CIO and offline flag, and any exception is
 * reported through EventCenter instead of being thrown.
 */
using System;
using System.Windows.Forms;
namespace LANNOTRA
{
    public class LC_IO : IPlugin
    {
        public void Execute (CIO io, bool ifOffline) {
            try {
                if (io.module.ID == "LC305") {
                    frm305 tf = new frm305 (io, ifOffline);
                    if (tf.ShowDialog () == DialogResult.OK) {
                        // The caption is set only after the dialog has closed with OK, just before
                        // disposal.
                        tf.Text = io.module.ID + "====[" + io.module.Firmware + "]";
                    }
                    // Forms shown with ShowDialog stay undisposed after closing, so each branch
                    // disposes its own.
                    tf.Dispose ();
                } else if (io.module.ID == "LC291") {
                    frmLeakage tf = new frmLeakage (io, ifOffline);
                    if (tf.ShowDialog () == DialogResult.OK) {
                        tf.Text = io.module.ID + "====[" + io.module.Firmware + "]";
                    }
                    tf.Dispose ();
                } else {
                    frm_LC tf = new frm_LC (io, ifOffline);
                    if (tf.ShowDialog () == DialogResult.OK) {
                        tf.Text = io.module.ID + "====[" + io.module.Firmware + "]";
                    }
                    tf.Dispose ();
                }

            } catch (Exception exc) {
                // The title is the module ID with "Load Form Failed" appended, with no space
                // between them.
                EventCenter.Raise (io.module.ID + "Load Form Failed", exc.Message);
            }
        }
    }
}
