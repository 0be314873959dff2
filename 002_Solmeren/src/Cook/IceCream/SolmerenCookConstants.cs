/*
 * Holds shared constants and helpers for the game, plus the serializable progress model. The
 * constants class supplies scene, sound and animation names, and fixed amounts. It also looks up
 * sprites in Resources and builds random character models by drawing each part from the
 * character-building tables. ProgressModel keeps the balance c and a per-level progress list. Its
 * upgrade methods pass a Spend callback to the ice-cream progress, so prices are taken from c
 * through one check-and-subtract step. UpdateLevels pads the level list to match the level
 * definitions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Evdenex.Core;

namespace Solmeren.Cook.IceCream {

  public partial class ACICConstants {
    /// <summary>
    /// These are static readonly fields rather than const, so other assemblies read the value at
    /// run time instead of copying it in.
    /// </summary>
    public static readonly int InitCoins = 10000;

    public static readonly int CandyFee = 20;

    public static readonly string SfxTap = "Game.Tap";

    public static readonly string SceneMenu = "SolmerenCook.IceCream.Menu";

    public static readonly string SceneGame = "SolmerenCook.IceCream.Game";

    /// <summary>
    /// This is computed once, when the class is first used, by passing the Main popup screen to
    /// GetPopupScreenId.
    /// </summary>
    public static readonly string MenuScreenMain = GetPopupScreenId(PopupScreen.Main);

    public static readonly string AnimIdle = "TH_Idle";

    /// <summary>
    /// Icon of an item, serve type or kitchenware, by id.
    /// </summary>
    public static UnityEngine.Sprite ItemSprite(string id) {
      // The id is used as a Resources path. Resources.Load returns null when nothing matches, so
      // callers get null for an unknown id.
      return UnityEngine.Resources.Load<UnityEngine.Sprite>(id);
    }

    /// <summary>
    /// Each call returns a new list, so callers may change it. It holds 12 hair color ids,
    /// including blond, which the girl and boy builders leave out.
    /// </summary>
    public static List<string> RandomHairColors() {
      return new List<string>() {
        Solmeren.CharacterBuilding.ColorDefaults.ZERO_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.BLACK_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.BLOND_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.BROWN_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.ORANGE_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.PURPLE_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.GRAY_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.LBLUE_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.RED_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.YELLOW_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.GREEN_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.PINK_HAIR_ID
      };
    }

    public static Solmeren.CharacterBuilding.CharacterModel RandomGirlCharModel() {
      // This builder gets an explicit array and the boy builder a params list, but both draw from
      // the same 11 colors: every color except blond.
      var colorHairId = RandomPick(new string[11] {
        Solmeren.CharacterBuilding.ColorDefaults.ZERO_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.BROWN_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.GRAY_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.LBLUE_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.RED_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.YELLOW_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.GREEN_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.PINK_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.ORANGE_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.PURPLE_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.BLACK_HAIR_ID});

      // Integer Random.Range excludes its maximum, so with a Length of 5 the index runs from 0 to
      // 4. An empty table would throw here.
      var idx = Solmeren.CharacterBuilding.CharacterModel.GenderHairstyles.girl[UnityEngine.Random.Range(0, Solmeren.CharacterBuilding.CharacterModel.GenderHairstyles.girl.Length)];

      // Hand and Head stay at 0 and the state is the first idle, so only clothes, hair and colors
      // vary. Skin and leg hair colors are drawn separately and can differ.
      var model = new Solmeren.CharacterBuilding.CharacterModel {
        LowerBody = Solmeren.CharacterBuilding.BodyPart.LowerBodies.trousers[UnityEngine.Random.Range(0, Solmeren.CharacterBuilding.BodyPart.LowerBodies.trousers.Length)],
        UpperBody = Solmeren.CharacterBuilding.BodyPart.UpperBodies.tshirts[UnityEngine.Random.Range(0, Solmeren.CharacterBuilding.BodyPart.UpperBodies.tshirts.Length)],
        Hand = 0,
        Hair = idx,
        HairColorId = colorHairId,
        SkinColorId = RandomPick(Solmeren.CharacterBuilding.BodyPart.Skins.skinColorIds),
        LegHairColorId = RandomPick(Solmeren.CharacterBuilding.BodyPart.Skins.skinColorIds),
        Head = 0,
        State = Solmeren.CharacterBuilding.CharacterModel.Idles[0]
      };

      return model;
    }

    public static Solmeren.CharacterBuilding.CharacterModel RandomBoyCharModel() {
      var colorHairId = RandomPick(
        Solmeren.CharacterBuilding.ColorDefaults.ZERO_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.BROWN_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.GRAY_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.LBLUE_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.RED_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.YELLOW_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.GREEN_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.PINK_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.ORANGE_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.PURPLE_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.BLACK_HAIR_ID);

      // This is the same as the girl builder, except the hairstyle comes from the boy table.
      var idx = Solmeren.CharacterBuilding.CharacterModel.GenderHairstyles.boy[UnityEngine.Random.Range(0, Solmeren.CharacterBuilding.CharacterModel.GenderHairstyles.boy.Length)];

      var model = new Solmeren.CharacterBuilding.CharacterModel {
        LowerBody = Solmeren.CharacterBuilding.BodyPart.LowerBodies.trousers[UnityEngine.Random.Range(0, Solmeren.CharacterBuilding.BodyPart.LowerBodies.trousers.Length)],
        UpperBody = Solmeren.CharacterBuilding.BodyPart.UpperBodies.tshirts[UnityEngine.Random.Range(0, Solmeren.CharacterBuilding.BodyPart.UpperBodies.tshirts.Length)],
        Hand = 0,
        Hair = idx,
        HairColorId = colorHairId,
        SkinColorId = RandomPick(Solmeren.CharacterBuilding.BodyPart.Skins.skinColorIds),
        LegHairColorId = RandomPick(Solmeren.CharacterBuilding.BodyPart.Skins.skinColorIds),
        Head = 0,
        State = Solmeren.CharacterBuilding.CharacterModel.Idles[0]
      };

      return model;
    }

    /// <summary>
    /// Unlike the gendered builders, this one also randomizes the hand, picks the hair from the
    /// table of all hairstyles and allows blond hair.
    /// </summary>
    public static Solmeren.CharacterBuilding.CharacterModel RandomCharModel() {
      var colorHairId = RandomPick(
        Solmeren.CharacterBuilding.ColorDefaults.ZERO_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.BLACK_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.BLOND_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.BROWN_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.ORANGE_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.PURPLE_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.GRAY_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.LBLUE_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.RED_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.YELLOW_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.GREEN_HAIR_ID,
        Solmeren.CharacterBuilding.ColorDefaults.PINK_HAIR_ID);

      var model = new Solmeren.CharacterBuilding.CharacterModel {
        LowerBody = RandomPick(Solmeren.CharacterBuilding.BodyPart.LowerBodies.trousers),
        UpperBody = RandomPick(Solmeren.CharacterBuilding.BodyPart.UpperBodies.tshirts),
        Hand = RandomPick(Solmeren.CharacterBuilding.BodyPart.Hands.hands),
        Hair = RandomPick(Solmeren.CharacterBuilding.CharacterModel.GenderHairstyles.all),
        HairColorId = colorHairId,
        SkinColorId = RandomPick(Solmeren.CharacterBuilding.BodyPart.Skins.skinColorIds),
        LegHairColorId = RandomPick(Solmeren.CharacterBuilding.BodyPart.Skins.skinColorIds),
        Head = 0,
        State = Solmeren.CharacterBuilding.CharacterModel.Idles[0]
      };

      return model;
    }
  }

  /// <summary>
  /// Serializable lets Unity's serializer write the public fields and lists below.
  /// </summary>
  [Serializable]
  public class ProgressModel {
    public bool a;
    public int c;

    /// <summary>
    /// The two upgrade methods delegate to this object, so it must be set before either one is
    /// called.
    /// </summary>
    public ACIceCreamProgressModel progIceCream;

    /// <summary>
    /// This list must be non-null before UpdateLevels runs, because that method reads its Count.
    /// </summary>
    public List<ACIceCreamProgressLevelModel> levels;

    /// <summary>
    /// Pays the step's price from the coins c; false when the item is capped or c is short.
    /// </summary>
    public bool UpgradeKitchenware(string id, ACIceCreamGameModel gameModel) {
      // The ice-cream progress receives the cap for this id, the game model's kitchenware table
      // and Spend, and its answer is returned unchanged.
      return progIceCream.UpgradeKitchenware(id, gameModel.MaxKitchenwareSteps(id), gameModel.kitchenwareUpgrades, Spend);
    }

    public bool UpgradeIngredient(string id, ACIceCreamGameModel gameModel) {
      // Ingredients take the same path as kitchenware, using the ingredient cap and table.
      return progIceCream.UpgradeIngredient(id, gameModel.MaxIngredSteps(id), gameModel.ingredUpgrades, Spend);
    }

    /// <summary>
    /// The check comes before the subtraction, so this call never pushes c below zero. With c =
    /// 100, a price of 120 returns false and leaves c at 100, while a price of 80 leaves 20.
    /// </summary>
    bool Spend(int price) {
      if (c < price) return false;
      c -= price;
      return true;
    }

    /// <summary>
    /// One progress entry per origin level; the first level starts unlocked.
    /// </summary>
    public void UpdateLevels(System.Collections.Generic.List<ACIceCreamLevelModel> origLevels) {
      // The list is only padded, never trimmed. With 2 entries and 5 levels, 3 locked entries are
      // added. Only an entry added while the list is empty is unlocked, because Count is 0 at that
      // moment.
      while (levels.Count < origLevels.Count)
        levels.Add(new ACIceCreamProgressLevelModel { unlocked = levels.Count == 0 });
    }

  }
}
