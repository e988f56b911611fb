// Stand-in for Google Play Games sign-in: there is no sign-in service here, so Authenticate
// always answers false.
using System;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        static PlayGamesPlatform s_instance;

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new PlayGamesPlatform();
                }
                return s_instance;
            }
        }

        public void Authenticate(Action<bool> callback)
        {
            callback(false);
        }
    }
}
