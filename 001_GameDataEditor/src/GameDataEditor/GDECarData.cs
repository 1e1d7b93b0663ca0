/*
 * Game Data Editor record for one car. LoadFromDict fills every field from the static data
 * dictionary, then overlays saved progress through LoadFromSavedData. LoadFromSavedData reads each
 * settable field under "<record key>_<field key>" and uses the loaded value as the fallback. Each
 * setter writes through to GDEDataManager only when the new value differs from the held one, so
 * assigning the same value saves nothing.
 */
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    /// <summary>
    /// One vehicle of the garage. The game sets isunlcok, nowLevel and the equipped (now) and
    /// previewed (temp) paint and wheel, so those are saved; the custom ones save the item's key.
    /// </summary>
    public class GDECarData : IGDEData
    {
        #region members
        /// <summary>
        /// paint_list is the list PaintItemControl shows for this car. Both lists come only from
        /// the dictionary and are never saved.
        /// </summary>
        private List<GDEItemData> _paint_list;
        private List<GDEItemData> _wheel_list;
        /// <summary>
        /// Like the other fields without setters, speed, handl and their Add values are loaded only
        /// from the dictionary and always reflect the data file.
        /// </summary>
        private float _speed;
        private float _speedAdd;
        private float _handl;
        private float _handlAdd;
        private int _upDateMoney;
        private int _money;
        private string _toshow;
        private string _buycarkeykey;
        private string _buycarneedrealmoney;
        /// <summary>
        /// isunlcokKey also forms the saved key, so changing that string leaves earlier saves
        /// unread under the new name.
        /// </summary>
        private bool _isunlcok;
        private int _nowLevel;
        /// <summary>
        /// nowpaint is the equipped paint. PartyBus shows temppaint next to nowwheel as a preview,
        /// so writing a temp field leaves the equipped pair as it is.
        /// </summary>
        private GDEItemData _nowpaint;
        private GDEItemData _nowwheel;
        private GDEItemData _temppaint;
        private GDEItemData _tempwheel;
        #endregion

        #region constructors
        /// <summary>
        /// Fields stay at their defaults until LoadFromDict or LoadFromSavedData supplies a key and
        /// values.
        /// </summary>
        public GDECarData()
        {
            _key = string.Empty;
        }

        /// <summary>
        /// Sets only the key; every field stays at its default until one of the load methods runs.
        /// </summary>
        public GDECarData(string key)
        {
            _key = key;
        }
        #endregion

        #region member properties
        public List<GDEItemData> paint_list { get { return _paint_list; } }
        public List<GDEItemData> wheel_list { get { return _wheel_list; } }
        public float speed { get { return _speed; } }
        public float speedAdd { get { return _speedAdd; } }
        public float handl { get { return _handl; } }
        public float handlAdd { get { return _handlAdd; } }
        public int upDateMoney { get { return _upDateMoney; } }
        public int money { get { return _money; } }
        public string toshow { get { return _toshow; } }
        public string buycarkeykey { get { return _buycarkeykey; } }
        public string buycarneedrealmoney { get { return _buycarneedrealmoney; } }

        /// <summary>
        /// The setter saves only on a change. For a record keyed Car1, setting true while false
        /// calls SetBool("Car1_isunlcok", true); setting true again writes nothing.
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

        /// <summary>
        /// Any int is accepted and saved under "&lt;key&gt;_nowLevel"; no range is applied here.
        /// </summary>
        public int nowLevel
        {
            get
            {
                return _nowLevel;
            }

            set
            {
                if (_nowLevel != value)
                {
                    _nowLevel = value;
                    GDEDataManager.SetInt(_key + "_" + nowLevelKey, _nowLevel);
                }
            }
        }

        /// <summary>
        /// Saved through SetCustom only when the value differs from the held one, and loaded back
        /// by LoadFromSavedData under the same "&lt;key&gt;_nowpaint" name.
        /// </summary>
        public GDEItemData nowpaint
        {
            get
            {
                return _nowpaint;
            }

            set
            {
                if (_nowpaint != value)
                {
                    _nowpaint = value;
                    GDEDataManager.SetCustom(_key + "_" + nowpaintKey, _nowpaint);
                }
            }
        }

        public GDEItemData nowwheel
        {
            get
            {
                return _nowwheel;
            }

            set
            {
                if (_nowwheel != value)
                {
                    _nowwheel = value;
                    GDEDataManager.SetCustom(_key + "_" + nowwheelKey, _nowwheel);
                }
            }
        }

        /// <summary>
        /// Preview slot read by PartyBus's temp handler, which pairs it with nowwheel on the show
        /// car.
        /// </summary>
        public GDEItemData temppaint
        {
            get
            {
                return _temppaint;
            }

            set
            {
                if (_temppaint != value)
                {
                    _temppaint = value;
                    GDEDataManager.SetCustom(_key + "_" + temppaintKey, _temppaint);
                }
            }
        }

        /// <summary>
        /// Preview slot read by PartyBus's temp wheel handler, which pairs it with nowpaint.
        /// </summary>
        public GDEItemData tempwheel
        {
            get
            {
                return _tempwheel;
            }

            set
            {
                if (_tempwheel != value)
                {
                    _tempwheel = value;
                    GDEDataManager.SetCustom(_key + "_" + tempwheelKey, _tempwheel);
                }
            }
        }
        #endregion

        #region public interface
        /// <summary>
        /// The order matters: dictionary values are read first so that LoadFromSavedData can use
        /// them as fallbacks when no save exists for a field.
        /// </summary>
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            dict.TryGetCustomList(paint_listKey, out _paint_list);
            dict.TryGetCustomList(wheel_listKey, out _wheel_list);
            dict.TryGetFloat(speedKey, out _speed);
            dict.TryGetFloat(speedAddKey, out _speedAdd);
            dict.TryGetFloat(handlKey, out _handl);
            dict.TryGetFloat(handlAddKey, out _handlAdd);
            dict.TryGetInt(upDateMoneyKey, out _upDateMoney);
            dict.TryGetInt(moneyKey, out _money);
            dict.TryGetString(toshowKey, out _toshow);
            dict.TryGetString(buycarkeykeyKey, out _buycarkeykey);
            dict.TryGetString(buycarneedrealmoneyKey, out _buycarneedrealmoney);
            dict.TryGetBool(isunlcokKey, out _isunlcok);
            dict.TryGetInt(nowLevelKey, out _nowLevel);
            dict.TryGetCustom(nowpaintKey, out _nowpaint);
            dict.TryGetCustom(nowwheelKey, out _nowwheel);
            dict.TryGetCustom(temppaintKey, out _temppaint);
            dict.TryGetCustom(tempwheelKey, out _tempwheel);
            // Overlays the player's saved unlock, level and paint and wheel choices. Without this
            // call a reload would show the data file's defaults instead.
            LoadFromSavedData(dataKey);
        }

        /// <summary>
        /// Touches only the six settable fields. Each read passes the current value as the default,
        /// so if it runs alone the fallbacks are whatever the fields already hold.
        /// </summary>
        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            // The key is the record key, an underscore and the field key, matching the setters.
            // For example, record Car2 reads "Car2_isunlcok".
            _isunlcok = GDEDataManager.GetBool(_key + "_" + isunlcokKey, _isunlcok);
            _nowLevel = GDEDataManager.GetInt(_key + "_" + nowLevelKey, _nowLevel);
            _nowpaint = GDEDataManager.GetCustom(_key + "_" + nowpaintKey, _nowpaint);
            _nowwheel = GDEDataManager.GetCustom(_key + "_" + nowwheelKey, _nowwheel);
            _temppaint = GDEDataManager.GetCustom(_key + "_" + temppaintKey, _temppaint);
            _tempwheel = GDEDataManager.GetCustom(_key + "_" + tempwheelKey, _tempwheel);
        }
        #endregion

        #region data keys and defaults
        /// <summary>
        /// These strings are both the field names in the data dictionary and the suffixes of saved
        /// keys, so they must match the data file and earlier saves.
        /// </summary>
        static string paint_listKey = "paint_list";
        static string wheel_listKey = "wheel_list";
        static string speedKey = "speed";
        static string speedAddKey = "speedAdd";
        static string handlKey = "handl";
        static string handlAddKey = "handlAdd";
        static string upDateMoneyKey = "upDateMoney";
        static string moneyKey = "money";
        static string toshowKey = "toshow";
        static string buycarkeykeyKey = "buycarkeykey";
        static string buycarneedrealmoneyKey = "buycarneedrealmoney";
        static string isunlcokKey = "isunlcok";
        static string nowLevelKey = "nowLevel";
        static string nowpaintKey = "nowpaint";
        static string nowwheelKey = "nowwheel";
        static string temppaintKey = "temppaint";
        static string tempwheelKey = "tempwheel";
        #endregion
    }
}
