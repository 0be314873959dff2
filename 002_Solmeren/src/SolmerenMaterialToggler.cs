/*
 * Holds two materials and publishes whichever is current through an observable. SetFirst and
 * SetSecond assign only when the current value is null or a different material, so choosing the
 * same one again assigns nothing.
 */
using UnityEngine;
using Evdenex.Generic;

namespace Solmeren {
    public class SolmerenMaterialToggler {
        private WObservable<Material> _curMaterial;

        public WObservable<Material> CurMaterial { get; private set; }

        private Material _first;
        private Material _second;

        public SolmerenMaterialToggler(Material first, Material second) {
            _first = first;
            _second = second;
            // The observable is created without arguments, and both setters treat a null value as
            // no material chosen yet.
            CurMaterial = _curMaterial = new WObservable<Material>();
        }

        public void SetFirst() {
            if (_curMaterial.Value == null) {
                _curMaterial.Value = _first;
            } else if (_curMaterial.Value != _first) {
                _curMaterial.Value = _first;
            }
        }

        public void SetSecond() {
            if (_curMaterial.Value == null) {
                _curMaterial.Value = _second;
            } else if (_curMaterial.Value != _second) {
                _curMaterial.Value = _second;
            }
        }
    }
}
