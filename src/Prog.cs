/*
 * Picks one of two image files by the current local hour and hands its path to the user32
 * SystemParametersInfo call. The constructor may replace the built-in names and hours with ones
 * read from the config file. Execute then compares the current hour with those hours and passes
 * the matching file to SetWallpaper.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Main
{
    class Prog
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int SystemParametersInfo(int uAction, int uParam, string lpvParam, int fuWinIni);
        /// <summary>
        /// Relative name, so it is resolved against the current working directory.
        /// </summary>
        private string ConfigFile = ".conf";
        private string[] backgrounds = { "day", "night" };
        private int[] times = { 7, 19 };
        /// <summary>
        /// One Read call fills this 2 MiB buffer, and only the bytes that call returns are parsed.
        /// </summary>
        private byte[] buffer = new byte[2 * 1024 * 1024];

        public Prog()
        {
            if (File.Exists(ConfigFile))
            {
                using (Stream source = File.OpenRead(ConfigFile))
                {
                    int bytes = source.Read(buffer, 0, buffer.Length);
                    string text_to_process = System.Text.Encoding.Default.GetString(buffer, 0, bytes);
                    text_to_process = text_to_process.Trim();
                    // Needs at least four lines (name, hour, name, hour); fewer lines throw
                    // IndexOutOfRangeException. A trailing "\r" is trimmed from names and ignored
                    // by Convert.ToInt32.
                    string[] strings = text_to_process.Split('\n');
                    int k = 0;
                    while (k < 2) // because we have 2 lines then 2 times
                    {
                        backgrounds[k] = strings[2 * k].Trim();
                        times[k] = Convert.ToInt32(strings[2 * k + 1]);
                        Console.WriteLine(backgrounds[k]);
                        Console.WriteLine(times[k]);
                        k++;
                    }
                }
            }
        }
        private static void SetWallpaper(string thePath)
        {
            // When the file is missing, the method waits for a key and returns without calling
            // SystemParametersInfo.
            if (File.Exists(thePath) == false)
            {
                Console.WriteLine("No Image");
                Console.ReadKey();
                return; //Force user to have a file here.
            }
            // Example: "day" with working directory C:\pics becomes "C:\pics\day".
            if (Path.IsPathRooted(thePath) == false)
                thePath = Environment.CurrentDirectory + "\\" + thePath;
            Console.WriteLine(thePath);
            SystemParametersInfo(20, 0, thePath, 3);
        }
        //ConfigFile with format: <day_back_file.jpg>\n <time_in_24h_to_became_day>\n <night_back_file.jpg>\n <time_in_24h_to_became_night>\n
        private int GetCurrentHour()
        {
            return DateTime.Now.Hour;
        }
        private bool CheckDay(int now)
        {
            // Day runs from times[0] up to, not including, times[1]: with 7 and 19, hour 18 is day and 19 is night.
            if (times[0] <= now && now < times[1])
                return true;
            return false;
        }
        public void Execute()
        {
            if (CheckDay(GetCurrentHour()))
                SetWallpaper(backgrounds[0]);
            else
                SetWallpaper(backgrounds[1]);
        }
    }
}
