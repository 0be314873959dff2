using System;
using UnityEngine;

namespace Solmeren {
    [Serializable]
    public class SolmerenPlatformDependentString {
        public string ios;
        public string google;
        public string web;

        private SolmerenPlatformChecker _platformChecker;

        /// <param name="std">used for web when web is not given</param>
        public SolmerenPlatformDependentString(string android, string ios, string web, string std) {
            _platformChecker = new SolmerenPlatformChecker();
            google = android;
            this.ios = ios;
            this.web = web ?? std;
        }

        /// <summary>
        /// iOS gets the ios text, a web build the web text, every other platform the google text.
        /// </summary>
        public string Get() {
            string v;

            if (_platformChecker.IsIos) {
                v =  ios;
            } else if (_platformChecker.IsAndroid) {
                if (_platformChecker.IsGoogle) {
                    v = google;
                } else {
                    v = google;
                }
            } else {
                v = _platformChecker.IsWeb ? web : google;
            }

            return v;
        }
    }
}
