/*
 * Answers platform questions by reading Application.platform on each property access. IsAmazon is
 * simply the negation of IsGoogle, which only this class can set.
 */
using UnityEngine;

namespace Solmeren {
    public class SolmerenPlatformChecker {
        private bool _isIos;

        public bool IsIos { get {
                return Application.platform == RuntimePlatform.IPhonePlayer;
            } }

        public bool IsWeb { get {
                return Application.platform == RuntimePlatform.WebGLPlayer;
            } }

        public bool IsAndroid { get {
                return Application.platform == RuntimePlatform.Android;
            } }

        public bool IsGoogle { get; private set; }

        public bool IsAmazon { get {
                return !IsGoogle;
            } }
    }
}
