/*
 * Holds data for drinks and the machines that make them. A drink model extends the
 * food-and-beverage item, so it carries a name that doubles as its Resources sprite path and a
 * value, plus the paths of its sprite layers. A maker component gets its own model and a drink
 * model through Init and exposes both.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Solmeren.Cook
{
    /// <summary>
    /// A drink of the level: the sprite layers it is drawn with and its fill state.
    /// </summary>
    [Serializable]
    public class SolmerenCookDrinkModel : ACFoodBeverageModel
    {
        [Serializable]
        public class Topping
        {
            public string name;
            public bool isLocked;
        }

        public string iceCreamPath;
        public List<string> toppingPaths = new List<string>();
        public string flavorPath;
        public string sprayPath;
        public List<string> chosenToppings = new List<string>();
        public List<Topping> toppings = new List<Topping>();
        public string machineType;

        /// <summary>
        /// Fill and SortingOrder are properties, so Unity's serializer leaves them out and they
        /// hold only runtime state.
        /// </summary>
        public bool Fill { get; set; }

        public int SortingOrder { get; set; }
    }

    [Serializable]
    public class SolmerenCookDrinkMakerModel
    {
        public string id;
    }

    /// <summary>
    /// A machine making drinks; renderers lists the sprites it draws.
    /// </summary>
    public class SolmerenCookDrinkMaker : MonoBehaviour
    {
        public List<SpriteRenderer> renderers = new List<SpriteRenderer>();

        public List<SolmerenCookDrink> drinks = new List<SolmerenCookDrink>();

        public float mixingMultiplier;

        public SolmerenCookDrinkMakerModel Model { get; private set; }

        public SolmerenCookDrinkModel DrinkModel { get; private set; }

        public virtual void Init(ISolmerenCookGameController gc, SolmerenCookDrinkMakerModel model, SolmerenCookDrinkModel drinkModel)
        {
            // Model and DrinkModel have private setters, so they stay null until Init runs.
            Model = model;
            DrinkModel = drinkModel;
        }
    }
}
