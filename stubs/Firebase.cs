// Stand-in for Firebase Analytics (Firebase.Analytics), which no registry serves: an event is
// printed by its name.
using System;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name) { Console.WriteLine("Event: " + name); }
    }
}
