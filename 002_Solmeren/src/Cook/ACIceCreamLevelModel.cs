using System;
using UnityEngine;
using Evdenex;

namespace Solmeren.Cook {
    /// <summary>
    /// Serialized goals and limits for one level.
    /// </summary>
    [Serializable]
    public class ACIceCreamLevelModel {
        public ServeType serveType;
        /// <summary>
        /// Number of serves needed to meet the level's serveType goal.
        /// </summary>
        public int serveCount;

        [Tooltip("Max customer(s) appearing at the same time")]
        public int maxCustomer;

        [Tooltip("Max stacked ice cream")]
        public int maxCream;
        /// <summary>
        /// These flags turn off trashing and customer anger for the level.
        /// </summary>
        public bool cantTrash;
        public bool cantAngry;
        public int timeLimit;
        /// <summary>
        /// Range from which each customer's patience speed is drawn.
        /// </summary>
        public RangeData patienceSpeed;

        public bool HasTimeLimit {
            get { return false; }
        }

        public string ObjectiveTitle {
            get { return null; }
        }

        public string ObjectiveSubTitle {
            get { return null; }
        }

        public string TimeLimitInfo {
            get { return null; }
        }

        string Pluralize(int i) {
            return null;
        }
    }
}
