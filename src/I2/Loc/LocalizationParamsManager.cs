/*
 * Keeps a per-object list of named parameter values that localized text can pull in, and re-runs
 * the Localize component on the same GameObject after a value changes. Both lookup and update scan
 * the list in order and act on the first entry whose name matches, so a later entry with the same
 * name is never read or changed. SetParameterValue appends a name it does not find.
 */
using UnityEngine;
using System.Collections.Generic;

namespace I2.Loc
{
    public class LocalizationParamsManager : MonoBehaviour, ILocalizationParamsManager
    {
        [System.Serializable]
        public struct ParamValue
        {
            public string Name;
            public string Value;
        }

        [SerializeField]
        public List<ParamValue>  _Params = new List<ParamValue>();

        /// <summary>
        /// Returns null when the list is null or no entry has this name. Names are compared with
        /// exact, case-sensitive string equality.
        /// </summary>
        public string GetParameterValue(string ParamName)
        {
            if (_Params!=null)
            {
                for (int i=0, imax=_Params.Count; i<imax; ++i)
                    if (_Params[i].Name == ParamName)
                        return _Params[i].Value;
            }

            return null;
        }

        public void SetParameterValue( string ParamName, string ParamValue, bool localize=true )
        {
            bool found = false;
            for (int i = 0, imax = _Params.Count; i < imax; ++i)
            {
                if (_Params[i].Name == ParamName)
                {
                    // ParamValue is a struct, so the entry is copied, changed and written back;
                    // changing the copy alone would leave the stored entry untouched.
                    var param = _Params[i];
                    param.Value = ParamValue;
                    _Params[i] = param;
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                _Params.Add(new ParamValue(){ Name = ParamName, Value = ParamValue });
            }

            // Passing false lets a caller set several values and localize only once, at the end.
            if (localize)
                OnLocalize();
        }

        public void OnLocalize ()
        {
            // Does nothing when the GameObject has no Localize component.
            Localize loc = GetComponent<Localize>();
            if (loc!=null)
                loc.OnLocalize (true);
        }
    }
}
