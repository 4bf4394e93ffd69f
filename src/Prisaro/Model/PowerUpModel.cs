/*
 * Stores the two power-up slots the player has equipped, whether the player is in an activity, and
 * a list of per-activity power-up quantities. Static tables give each power-up type a numeric id
 * and hold the booster's strength and duration. ResetGameData empties both slots, clears the
 * activity flag and returns the model to CREATED. It leaves the quantity list untouched, which
 * only the private Clear empties.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Signal;
using Ownion.Model;
using Prisaro.Interface;
using Prisaro.Type;
using Ownion.Control;
using Avocadow.Core.RootMotion;
using Prisaro.State;
using Prisaro.Service.Data;
using Ownion.Util;
using Ownion.Util.Logger;

namespace Prisaro.Model
{
  public class PowerUpModel : AbstractStateModel, IPlayerDataModel
  {
    // POWER UP IDS
    public static readonly uint BOOSTER_ID = 1013;
    public static readonly uint STAMINER_ID = 1014;
    public static readonly uint JUMPER_ID = 1015;
    public static readonly uint SUPER_POWER_ID = 1016;
    public static readonly uint HEART_ID = 1017;

    // POWER UP VALUES
    public static readonly float BOOSTER_POWER = 1.2f;
    public static readonly float BOOSTER_DURATION = 3f;

    /// <summary>
    /// NONE has no entry here, so this table maps only real power-up types to ids.
    /// </summary>
    public static readonly Dictionary<POWER_UP_TYPE, uint> POWER_UP_IDS = new Dictionary<POWER_UP_TYPE, uint> {
      { POWER_UP_TYPE.BOOSTER, BOOSTER_ID },
      { POWER_UP_TYPE.STAMINER, STAMINER_ID },
      { POWER_UP_TYPE.JUMPER, JUMPER_ID },
      { POWER_UP_TYPE.SUPER_POWER, SUPER_POWER_ID },
      { POWER_UP_TYPE.HEART, HEART_ID }
    };

    public enum POWER_UP_TYPE
    {
      NONE,
      BOOSTER,
      STAMINER,
      JUMPER,
      HEART,
      SUPER_POWER
    };

    private POWER_UP_TYPE _powerUpOne;
    private POWER_UP_TYPE _powerUpTwo;
    private bool _isInActivity;
    private List<int> _activityPowerUpQuantities = new List<int>();

    public POWER_UP_TYPE powerUpOne { get { return _powerUpOne; } set { _powerUpOne = value; } }
    public POWER_UP_TYPE powerUpTwo { get { return _powerUpTwo; } set { _powerUpTwo = value; } }
    public bool isInActivity { get { return _isInActivity; } set { _isInActivity = value; } }
    /// <summary>
    /// Returns the live list rather than a copy, so callers that add or remove quantities change
    /// this model's data directly.
    /// </summary>
    public List<int> activityPowerUpQuantities { get { return _activityPowerUpQuantities; } }

    private void Clear()
    {
      _activityPowerUpQuantities.Clear();
    }

    public void ResetGameData()
    {
      _powerUpOne = POWER_UP_TYPE.NONE;
      _powerUpTwo = POWER_UP_TYPE.NONE;
      _isInActivity = false;

      state = ModelState.CREATED;
    }
  }
}
