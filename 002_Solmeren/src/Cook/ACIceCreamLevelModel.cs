/*
 * Describes one level's goal and rules, and builds the objective text for it from serveType,
 * serveCount, the no-trash and no-angry flags and the time limit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Evdenex;

namespace Solmeren.Cook {
    [Serializable]
    public class ACIceCreamLevelModel {
        public ServeType serveType;
        public int serveCount;

        [Tooltip("Max customer(s) appearing at the same time")]
        public int maxCustomer;

        [Tooltip("Max stacked ice cream")]
        public int maxCream;
        public bool cantTrash;
        public bool cantAngry;
        public int timeLimit;
        public RangeData patienceSpeed;
        /// <summary>
        /// Customers the level still brings in; the spawner counts it down.
        /// </summary>
        public int orderSpawn;
        public ACIceCreamItemLevelModel coneLevel;
        public ACIceCreamItemLevelModel fnbLevel;
        public List<ACIceCreamItemLevelModel> itemLevels;

        public bool HasTimeLimit {
            // A timeLimit of zero or below means the level has no time limit.
            get { return timeLimit > 0; }
        }

        public string ObjectiveTitle {
            get { return $"Serve {serveCount} {Pluralize(serveCount)}"; }
        }

        public string ObjectiveSubTitle {
            // Either part may be empty, so with neither flag set the subtitle is an empty string.
            get { return (cantTrash ? "Don't trash. " : "") + (cantAngry ? "Don't let a customer get angry." : ""); }
        }

        public string TimeLimitInfo {
            get { return HasTimeLimit ? $"in {timeLimit} seconds" : ""; }
        }

        string Pluralize(int i) {
            // Cupcake and Milkshake get their own word, and every other type reads "ice cream". A
            // count of 1 stays singular, so a count of 3 with Milkshake gives "Serve 3
            // milkshakes".
            var name = serveType == ServeType.Cupcake ? "cupcake" : serveType == ServeType.Milkshake ? "milkshake" : "ice cream";
            return i == 1 ? name : name + "s";
        }
    }
}
