// Stand-in for the Census library VNDBUtils: the desktop session reads its databases from the
// folder named by the environment setting CENSUS_DATA, else from the path it is given.
using System;
using MqCenCore;

namespace VNDBUtils
{
    public static class SessionResources
    {
        public static CensusSession CensusSession { get; private set; }

        public static void GetDesktopSession(string userName, string path)
        {
            CensusSession = new CensusSession(Environment.GetEnvironmentVariable("CENSUS_DATA") ?? path);
        }
    }
}
