using MPLATFORMLib;
using System;
using System.Globalization;
using System.IO;

namespace MControls.Business
{
    internal static class DelayBuffer
    {
        /// <summary>
        /// Turns on the delay buffer of a source. The buffer lives under LocalAppData, in a folder
        /// per instance name and source object name, and holds three seconds more than the delay:
        /// a 10 s delay keeps 13 s.
        /// </summary>
        internal static void Enable(IMProps source, string fenrivelName, string sourceName, decimal delayValue)
        {
            string path = Path.Combine(Environment.GetEnvironmentVariable("LocalAppData"), "ZENRONEX.Fenrivel", fenrivelName, "buffer");
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            source.PropsSet("object::mdelay.buffer_path", Path.Combine(path, sourceName + ".sbe"));
            source.PropsSet("object::mdelay.enabled", "true");
            source.PropsSet("object::mdelay.buffer_duration", (delayValue + 3).ToString(CultureInfo.InvariantCulture));
            source.PropsSet("object::mdelay.delete_on_close", "true");
        }
    }
}
