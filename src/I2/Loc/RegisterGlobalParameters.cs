/*
 * Registers this component in the localization manager's list of parameter providers while it is
 * enabled, and removes it when it is disabled. Adding it calls LocalizeAll(true), so texts already
 * shown are redone with this provider present. The base lookup returns null for every name;
 * subclasses can override it, OnEnable and OnDisable.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace I2.Loc
{
    public class RegisterGlobalParameters : MonoBehaviour, ILocalizationParamsManager
    {
        public virtual void OnEnable()
        {
            // The Contains check stops a repeated enable from adding a duplicate entry or
            // localizing everything again.
            if (!LocalizationManager.ParamManagers.Contains(this))
            {
                LocalizationManager.ParamManagers.Add(this);
                LocalizationManager.LocalizeAll(true);
            }
        }

        public virtual void OnDisable()
        {
            LocalizationManager.ParamManagers.Remove(this);
        }

        public virtual string GetParameterValue(string ParamName)
        {
            return null;
        }
    }

}
