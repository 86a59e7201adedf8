/*
 * Turns on user painting and optimized double buffering for a table layout panel to reduce
 * flicker.
 */
using System.Windows.Forms;

namespace 主界面.COMM{
    class DoubleBufferTableLayoutPanel: System.Windows.Forms.TableLayoutPanel {
    public DoubleBufferTableLayoutPanel() {
    SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer , true);
    }
    }
}
