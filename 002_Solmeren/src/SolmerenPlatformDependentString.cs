using System;
using UnityEngine;

namespace Solmeren {
    [Serializable]
    public class SolmerenPlatformDependentString {
        public string ios;
        public string google;
        public string web;

        private SolmerenPlatformChecker _platformChecker;

        /// <summary>
        /// Every platform except iOS gets the google text, so the web field is never returned.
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
                v = google;
            }

            return v;
        }
    }
}
