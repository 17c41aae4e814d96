using System;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PaperAirX.Common;

namespace PaperAirX.V2;

public partial class FormV2_FileManager : Form
{
    public delegate bool FormV2_ProgressInfoCancelEvent();

    public delegate void FormV2_ProgressInfoEvent(int m_Type, string m_InfoString = "",
        int currentValue = 0, int minValue = 0, int maxValue = 0);

    private delegate void Action();

    private static object _LockviewData1 = new();
}

public static class DoubleBufferListView
{
    public static void DoubleBufferedListView(this ListView lv, bool flag)
    {
        // DoubleBuffered is protected on Control, so it is set through reflection; true paints the
        // list off-screen first, which stops flicker on redraw.
        lv.GetType().GetProperty("DoubleBuffered", System.Reflection.BindingFlags.NonPublic |
                                                   System.Reflection.BindingFlags.Instance)
            .SetValue(lv, flag, null);
    }
}
