/*
 * Downloads a fixed list of files in sequence and saves each in the current working directory
 * under the last segment of its URL path. Main splits the list and GetFileNameFromUrl turns each
 * URL into the local file name.
 */
using System;
using System.IO;
using System.Net;

namespace Downloader
{
    internal class Program
    {
        private static void Main(string[] args)
        {
            // The URLs are joined by '|' and split at runtime, so no entry may contain that
            // character.
            string[] urls = "https://images.habbo.com/dcr/hof_furni/58643/room_info15_clouds.swf|https://images.habbo.com/dcr/hof_furni/58643/room_info15_lamp1.swf|https://images.habbo.com/dcr/hof_furni/58643/room_info15_bench.swf|https://images.habbo.com/dcr/hof_furni/59672/room_pcnc15_dvd2.swf|https://images.habbo.com/dcr/hof_furni/58643/room_info15_shrub3.swf|https://images.habbo.com/dcr/hof_furni/58750/room_info15_shrub2.swf|https://images.habbo.com/dcr/hof_furni/59672/room_pcnc15_dvd1.swf|https://images.habbo.com/dcr/hof_furni/59672/room_pcnc15_hotdog.swf|https://images.habbo.com/dcr/hof_furni/59672/room_pcnc15_awn.swf|https://images.habbo.com/dcr/hof_furni/59672/room_pcnc15_carrot.swf|https://images.habbo.com/dcr/hof_furni/59672/room_pcnc15_table1.swf|https://images.habbo.com/dcr/hof_furni/59672/room_pcnc15_gzb.swf|https://images.habbo.com/dcr/hof_furni/59672/room_pcnc15_wbench.swf|https://images.habbo.com/dcr/hof_furni/59672/room_pcnc15_soda.swf|https://images.habbo.com/dcr/hof_furni/59672/room_pcnc15_table3.swf|https://images.habbo.com/dcr/hof_furni/59672/room_pcnc15_table2.swf|https://images.habbo.com/dcr/hof_furni/59672/room_pcnc15_blanket.swf|https://images.habbo.com/dcr/hof_furni/59672/room_pcnc15_chair1.swf|https://images.habbo.com/dcr/hof_furni/59672/room_pcnc15_wood.swf|https://images.habbo.com/dcr/hof_furni/59672/room_pcnc15_bbq.swf".Split('|');

            // One client serves every download, and an exception from any download ends the
            // program before the remaining URLs.
            var client = new WebClient();

            foreach (var fileUrl in urls)
            {
                client.DownloadFile(fileUrl, GetFileNameFromUrl(fileUrl));
            }
        }

        private static String GetFileNameFromUrl(String url)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
                uri = new Uri("https://images.habbo.com/dcr/hof_furni/");

            // LocalPath drops scheme and host, so ".../59672/room_pcnc15_bbq.swf" becomes
            // "room_pcnc15_bbq.swf", and URLs sharing a final segment map to the same file.
            return Path.GetFileName(uri.LocalPath);
        }
    }
}
