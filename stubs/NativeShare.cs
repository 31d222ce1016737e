// Stand-in for the native share plug-in (VoxelBusters.NativePlugins): prints the share sheet and
// calls back as if the person closed it.
using System;

namespace VoxelBusters.NativePlugins
{
    public enum eShareResult { CLOSED }

    public class ShareSheet
    {
        public string Text;
        public string URL;
    }

    public class Sharing
    {
        public void ShowView(ShareSheet sheet, Action<eShareResult> onCompletion)
        {
            Console.WriteLine($"Share sheet: {sheet.Text}");
            Console.WriteLine($"  link: {sheet.URL}");
            onCompletion(eShareResult.CLOSED);
        }
    }

    public static class NPBinding
    {
        public static Sharing Sharing { get; } = new Sharing();
    }
}
