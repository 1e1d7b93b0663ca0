/*
 * Record for one level. LoadFromDict reads the clock, star thresholds, rewards and owning scene
 * from the data dictionary, then LoadFromSavedData overlays nowStars and isunlcok saved under
 * "<key>_nowStars" and "<key>_isunlcok". GameConfiguration sums nowStars over every Level record
 * to decide the free-mode unlock. LevelAndScenePanelControl lists and starts only levels whose
 * belongscene matches the user's nowScene.
 */
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    /// <summary>
    /// One parking level. The game sets nowStars and isunlcok, so only those are saved.
    /// </summary>
    public class GDELevelData : IGDEData
    {
        #region members
        private float _Time;
        /// <summary>
        /// A star is earned for each threshold the remaining time exceeds. With g1st 10, g2st 30
        /// and g3st 50, and 35 seconds left, 35 exceeds 10 and 30 but not 50, giving 2 stars.
        /// </summary>
        private float _g1st;
        private float _g2st;
        private float _g3st;
        /// <summary>
        /// Summed across all Level records by GameConfiguration.GetNowUnLockStar.
        /// </summary>
        private int _nowStars;
        private bool _isunlcok;
        private int _money;
        private float _exmoney;
        /// <summary>
        /// Compared with the user's nowScene by plain string equality, so it must hold exactly the
        /// same scene name.
        /// </summary>
        private string _belongscene;
        #endregion

        #region constructors
        public GDELevelData()
        {
            _key = string.Empty;
        }

        public GDELevelData(string key)
        {
            _key = key;
        }
        #endregion

        #region member properties
        // Seconds on the clock at the start; a star is earned for each of g1st, g2st, g3st that
        // the remaining time exceeds.
        public float Time { get { return _Time; } }
        public float g1st { get { return _g1st; } }
        public float g2st { get { return _g2st; } }
        public float g3st { get { return _g3st; } }
        public int money { get { return _money; } }
        public float exmoney { get { return _exmoney; } }
        public string belongscene { get { return _belongscene; } }

        /// <summary>
        /// Saved only when changed. Any int is accepted, so a value above 3 would also count fully
        /// in the star total.
        /// </summary>
        public int nowStars
        {
            get
            {
                return _nowStars;
            }

            set
            {
                if (_nowStars != value)
                {
                    _nowStars = value;
                    GDEDataManager.SetInt(_key + "_" + nowStarsKey, _nowStars);
                }
            }
        }

        /// <summary>
        /// Gate used by the level panel: a locked level is listed as locked and OnLevel refuses to
        /// start it.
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
            dict.TryGetFloat(TimeKey, out _Time);
            dict.TryGetFloat(g1stKey, out _g1st);
            dict.TryGetFloat(g2stKey, out _g2st);
            dict.TryGetFloat(g3stKey, out _g3st);
            // The dictionary value is only a fallback; LoadFromSavedData below overrides it when a
            // save exists.
            dict.TryGetInt(nowStarsKey, out _nowStars);
            dict.TryGetBool(isunlcokKey, out _isunlcok);
            dict.TryGetInt(moneyKey, out _money);
            dict.TryGetFloat(exmoneyKey, out _exmoney);
            dict.TryGetString(belongsceneKey, out _belongscene);
            LoadFromSavedData(dataKey);
        }

        /// <summary>
        /// Only nowStars and isunlcok are restored; the clock, thresholds, rewards and scene always
        /// come from the dictionary.
        /// </summary>
        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _nowStars = GDEDataManager.GetInt(_key + "_" + nowStarsKey, _nowStars);
            _isunlcok = GDEDataManager.GetBool(_key + "_" + isunlcokKey, _isunlcok);
        }
        #endregion

        #region data keys and defaults
        /// <summary>
        /// Dictionary field names and suffixes of saved keys; changing nowStarsKey or isunlcokKey
        /// would leave earlier saves unread.
        /// </summary>
        static string TimeKey = "Time";
        static string g1stKey = "g1st";
        static string g2stKey = "g2st";
        static string g3stKey = "g3st";
        static string nowStarsKey = "nowStars";
        static string isunlcokKey = "isunlcok";
        static string moneyKey = "money";
        static string exmoneyKey = "exmoney";
        static string belongsceneKey = "belongscene";
        #endregion
    }
}
