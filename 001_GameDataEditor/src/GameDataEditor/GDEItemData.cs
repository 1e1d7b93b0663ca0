/*
 * Record for one paint or wheel item. LoadFromDict reads the colour, icon, price and unlock state
 * from the data dictionary. LoadFromSavedData then replaces the unlock state with the one saved
 * under "<key>_isunlcok", when present. Reading and writing use the same key, so an unlock set
 * through the property survives every later load.
 */
using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;

namespace GameDataEditor
{
    /// <summary>
    /// A paint or wheel item. Only isunlcok is set by the game, so only it is saved.
    /// </summary>
    public class GDEItemData : IGDEData
    {
        #region members
        private Color _paintcolor;
        private string _icon;
        private int _money;
        private bool _isunlcok;
        #endregion

        #region constructors
        public GDEItemData()
        {
            _key = string.Empty;
        }

        public GDEItemData(string key)
        {
            _key = key;
        }
        #endregion

        #region member properties
        /// <summary>
        /// PartyBus sets the show car's surface text colour from this value.
        /// </summary>
        public Color paintcolor { get { return _paintcolor; } }
        public string icon { get { return _icon; } }
        public int money { get { return _money; } }

        /// <summary>
        /// For an item keyed Blue, unlocking calls SetBool("Blue_isunlcok", true) once. Later loads
        /// then return true whatever the dictionary holds.
        /// </summary>
        public bool isunlcok
        {
            get
            {
                return _isunlcok;
            }

            set
            {
                if (_isunlcok != value)
                {
                    _isunlcok = value;
                    GDEDataManager.SetBool(_key + "_" + isunlcokKey, _isunlcok);
                }
            }
        }
        #endregion

        #region public interface
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            dict.TryGetColor(paintcolorKey, out _paintcolor);
            dict.TryGetString(iconKey, out _icon);
            dict.TryGetInt(moneyKey, out _money);
            dict.TryGetBool(isunlcokKey, out _isunlcok);
            // Runs last, so the saved unlock overrides the dictionary default.
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _isunlcok = GDEDataManager.GetBool(_key + "_" + isunlcokKey, _isunlcok);
        }
        #endregion

        #region data keys and defaults
        static string paintcolorKey = "paintcolor";
        static string iconKey = "icon";
        static string moneyKey = "money";
        static string isunlcokKey = "isunlcok";
        #endregion
    }
}
