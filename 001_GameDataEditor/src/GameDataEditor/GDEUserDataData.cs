/*
 * Holds one user-data record in memory and mirrors it to GDEDataManager storage. The record covers
 * money, level, unlocked stars, four oil-related floats and four current-selection strings. Each
 * property setter writes to storage only when the new value differs, under a composite key made of
 * the record key, an underscore and the field's key name. LoadFromDict seeds the fields from a
 * dictionary and then lets saved values override them through LoadFromSavedData. The Reset methods
 * restore stored defaults and read the field back from the record dictionary, so memory and
 * storage stay in step.
 */
using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;

namespace GameDataEditor
{
    /// <summary>
    /// Implements IGDEData by overriding its two load methods; everything else is per-field
    /// property, key and reset plumbing repeated for each of the eleven fields.
    /// </summary>
    public class GDEUserDataData : IGDEData
    {
        #region members
        /// <summary>
        /// Backing fields change only through the setters, the load methods and the Reset methods;
        /// assigning one directly elsewhere would skip the write-through to storage.
        /// </summary>
        private int _money;
        private int _nowlevel;
        private int _unlockStarsNumber;
        private float _gameOil;
        private float _MaxOil;
        private float _oilAddTime;
        private float _emptyTime;
        /// <summary>
        /// _nowcar and _nowCar are separate fields, stored under the keys "nowcar" and "nowCar",
        /// which differ only in letter case.
        /// </summary>
        private string _nowcar;
        private string _nowScene;
        private string _nowCar;
        private string _nowLoader;
        #endregion

        #region constructors
        public GDEUserDataData()
        {
            _key = string.Empty;
        }

        /// <summary>
        /// Only the record key is stored here; every field stays at its type default until a load
        /// method runs.
        /// </summary>
        public GDEUserDataData(string key)
        {
            _key = key;
        }
        #endregion

        #region member properties
        public int money
        {
            get
            {
                return _money;
            }

            set
            {
                // The inequality check skips the storage write when the value is unchanged. With
                // record key "user", setting money from 0 to 50 writes the int 50 under
                // "user_money", and setting 50 again writes nothing.
                if (_money != value)
                {
                    _money = value;
                    GDEDataManager.SetInt(_key + "_" + moneyKey, _money);
                }
            }
        }

        public int nowlevel
        {
            get
            {
                return _nowlevel;
            }

            set
            {
                if (_nowlevel != value)
                {
                    _nowlevel = value;
                    GDEDataManager.SetInt(_key + "_" + nowlevelKey, _nowlevel);
                }
            }
        }

        public int unlockStarsNumber
        {
            get
            {
                return _unlockStarsNumber;
            }

            set
            {
                if (_unlockStarsNumber != value)
                {
                    _unlockStarsNumber = value;
                    GDEDataManager.SetInt(_key + "_" + unlockStarsNumberKey, _unlockStarsNumber);
                }
            }
        }

        public float gameOil
        {
            get
            {
                return _gameOil;
            }

            set
            {
                // Floats are compared exactly, so assigning 2.5f when the field already holds 2.5f
                // stores nothing, while any differing value, however close, triggers a write.
                if (_gameOil != value)
                {
                    _gameOil = value;
                    GDEDataManager.SetFloat(_key + "_" + gameOilKey, _gameOil);
                }
            }
        }

        public float MaxOil
        {
            get
            {
                return _MaxOil;
            }

            set
            {
                if (_MaxOil != value)
                {
                    _MaxOil = value;
                    GDEDataManager.SetFloat(_key + "_" + MaxOilKey, _MaxOil);
                }
            }
        }

        public float oilAddTime
        {
            get
            {
                return _oilAddTime;
            }

            set
            {
                if (_oilAddTime != value)
                {
                    _oilAddTime = value;
                    GDEDataManager.SetFloat(_key + "_" + oilAddTimeKey, _oilAddTime);
                }
            }
        }

        public float emptyTime
        {
            get
            {
                return _emptyTime;
            }

            set
            {
                if (_emptyTime != value)
                {
                    _emptyTime = value;
                    GDEDataManager.SetFloat(_key + "_" + emptyTimeKey, _emptyTime);
                }
            }
        }

        public string nowcar
        {
            get
            {
                return _nowcar;
            }

            set
            {
                // Strings compare by value. Assigning null while the field holds text counts as a
                // change, so null is passed on to SetString.
                if (_nowcar != value)
                {
                    _nowcar = value;
                    GDEDataManager.SetString(_key + "_" + nowcarKey, _nowcar);
                }
            }
        }

        public string nowScene
        {
            get
            {
                return _nowScene;
            }

            set
            {
                if (_nowScene != value)
                {
                    _nowScene = value;
                    GDEDataManager.SetString(_key + "_" + nowSceneKey, _nowScene);
                }
            }
        }

        public string nowCar
        {
            get
            {
                return _nowCar;
            }

            set
            {
                if (_nowCar != value)
                {
                    _nowCar = value;
                    GDEDataManager.SetString(_key + "_" + nowCarKey, _nowCar);
                }
            }
        }

        public string nowLoader
        {
            get
            {
                return _nowLoader;
            }

            set
            {
                if (_nowLoader != value)
                {
                    _nowLoader = value;
                    GDEDataManager.SetString(_key + "_" + nowLoaderKey, _nowLoader);
                }
            }
        }
        #endregion

        #region public interface
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            // The key is set first because LoadFromSavedData, every setter and every Reset method
            // build their storage keys from it.
            _key = dataKey;
            // With no dictionary, the current field values serve as fallbacks and only saved data
            // is read.
            if (dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }

            // Each out argument overwrites its field, since the callee must assign an out
            // parameter. These dictionary values become the fallbacks for the saved-data lookup
            // that follows.
            dict.TryGetInt(moneyKey, out _money);
            dict.TryGetInt(nowlevelKey, out _nowlevel);
            dict.TryGetInt(unlockStarsNumberKey, out _unlockStarsNumber);
            dict.TryGetFloat(gameOilKey, out _gameOil);
            dict.TryGetFloat(MaxOilKey, out _MaxOil);
            dict.TryGetFloat(oilAddTimeKey, out _oilAddTime);
            dict.TryGetFloat(emptyTimeKey, out _emptyTime);
            dict.TryGetString(nowcarKey, out _nowcar);
            dict.TryGetString(nowSceneKey, out _nowScene);
            dict.TryGetString(nowCarKey, out _nowCar);
            dict.TryGetString(nowLoaderKey, out _nowLoader);
            // This runs last so that values saved earlier through the setters take precedence over
            // the dictionary's values.
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            // The current field value is passed as the second argument, the fallback. If the
            // dictionary gave money 100 and "user_money" holds 250, the field ends at 250. If
            // nothing is saved under that key, it stays 100.
            _money = GDEDataManager.GetInt(_key + "_" + moneyKey, _money);
            _nowlevel = GDEDataManager.GetInt(_key + "_" + nowlevelKey, _nowlevel);
            _unlockStarsNumber = GDEDataManager.GetInt(_key + "_" + unlockStarsNumberKey, _unlockStarsNumber);
            _gameOil = GDEDataManager.GetFloat(_key + "_" + gameOilKey, _gameOil);
            _MaxOil = GDEDataManager.GetFloat(_key + "_" + MaxOilKey, _MaxOil);
            _oilAddTime = GDEDataManager.GetFloat(_key + "_" + oilAddTimeKey, _oilAddTime);
            _emptyTime = GDEDataManager.GetFloat(_key + "_" + emptyTimeKey, _emptyTime);
            _nowcar = GDEDataManager.GetString(_key + "_" + nowcarKey, _nowcar);
            _nowScene = GDEDataManager.GetString(_key + "_" + nowSceneKey, _nowScene);
            _nowCar = GDEDataManager.GetString(_key + "_" + nowCarKey, _nowCar);
            _nowLoader = GDEDataManager.GetString(_key + "_" + nowLoaderKey, _nowLoader);
        }
        #endregion

        #region data keys and defaults
        /// <summary>
        /// These static names are shared by dictionary lookups, composite storage keys and reset
        /// calls. Changing one changes where existing saved values are looked up.
        /// </summary>
        static string moneyKey = "money";
        static string nowlevelKey = "nowlevel";
        static string unlockStarsNumberKey = "unlockStarsNumber";
        static string gameOilKey = "gameOil";
        static string MaxOilKey = "MaxOil";
        static string oilAddTimeKey = "oilAddTime";
        static string emptyTimeKey = "emptyTime";
        static string nowcarKey = "nowcar";
        static string nowSceneKey = "nowScene";
        static string nowCarKey = "nowCar";
        static string nowLoaderKey = "nowLoader";

        /// <summary>
        /// Restores the stored default for this one field, then fetches the record dictionary and
        /// copies the field's value from it into memory. Memory thus matches storage without going
        /// through the setter and its write.
        /// </summary>
        public void Reset_money()
        {
            GDEDataManager.ResetToDefault(_key, moneyKey);
            Dictionary<string, object> dict;
            // The dictionary is fetched after the reset, so it reflects the restored default
            // rather than the value held before.
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(moneyKey, out _money);
        }

        public void Reset_nowlevel()
        {
            GDEDataManager.ResetToDefault(_key, nowlevelKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(nowlevelKey, out _nowlevel);
        }

        public void Reset_unlockStarsNumber()
        {
            GDEDataManager.ResetToDefault(_key, unlockStarsNumberKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(unlockStarsNumberKey, out _unlockStarsNumber);
        }

        public void Reset_gameOil()
        {
            GDEDataManager.ResetToDefault(_key, gameOilKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(gameOilKey, out _gameOil);
        }

        public void Reset_MaxOil()
        {
            GDEDataManager.ResetToDefault(_key, MaxOilKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(MaxOilKey, out _MaxOil);
        }

        public void Reset_oilAddTime()
        {
            GDEDataManager.ResetToDefault(_key, oilAddTimeKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(oilAddTimeKey, out _oilAddTime);
        }

        public void Reset_emptyTime()
        {
            GDEDataManager.ResetToDefault(_key, emptyTimeKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(emptyTimeKey, out _emptyTime);
        }

        /// <summary>
        /// This resets the lowercase "nowcar" entry only; the separate "nowCar" field has its own
        /// Reset_nowCar.
        /// </summary>
        public void Reset_nowcar()
        {
            GDEDataManager.ResetToDefault(_key, nowcarKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(nowcarKey, out _nowcar);
        }

        public void Reset_nowScene()
        {
            GDEDataManager.ResetToDefault(_key, nowSceneKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(nowSceneKey, out _nowScene);
        }

        public void Reset_nowCar()
        {
            GDEDataManager.ResetToDefault(_key, nowCarKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(nowCarKey, out _nowCar);
        }

        public void Reset_nowLoader()
        {
            GDEDataManager.ResetToDefault(_key, nowLoaderKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(nowLoaderKey, out _nowLoader);
        }

        /// <summary>
        /// Resets all eleven field keys in storage, then reloads through LoadFromDict. Because that
        /// path finishes with LoadFromSavedData, any value still found in saved data after the
        /// resets overrides the dictionary value.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, moneyKey);
            GDEDataManager.ResetToDefault(_key, nowlevelKey);
            GDEDataManager.ResetToDefault(_key, nowcarKey);
            GDEDataManager.ResetToDefault(_key, nowSceneKey);
            GDEDataManager.ResetToDefault(_key, nowCarKey);
            GDEDataManager.ResetToDefault(_key, nowLoaderKey);
            GDEDataManager.ResetToDefault(_key, unlockStarsNumberKey);
            GDEDataManager.ResetToDefault(_key, gameOilKey);
            GDEDataManager.ResetToDefault(_key, MaxOilKey);
            GDEDataManager.ResetToDefault(_key, oilAddTimeKey);
            GDEDataManager.ResetToDefault(_key, emptyTimeKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            // This reuses the normal load path with the freshly fetched dictionary. If that
            // dictionary were null, LoadFromDict would read saved data only, using the current
            // in-memory values as fallbacks.
            LoadFromDict(_key, dict);
        }
        #endregion
    }
}
