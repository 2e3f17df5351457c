/*
 * StatisticsWindow fills each serialized row from DeckPlaceManager by the row's property name
 * before the window opens, and again after a reset. A reset is confirmed through the shared
 * AlertWindow. The OK handler and a window-close handler are subscribed just before the alert
 * opens, and the close handler removes both once any AlertWindow closes. The other buttons hand
 * off to PluginsManager or close the active window.
 */
using System;
using System.Collections.Generic;
using I2.Loc;
using LanvaRa.Solitaire.Spider;
using UnityEngine;

namespace LanvaRa.UI
{
    /// <summary>
    /// Lists the per-suit statistics, one row per property, refreshed on every open.
    /// </summary>
    public class StatisticsWindow : UIWindow
    {
        [SerializeField] private List<UIRow> _rows;
        [SerializeField] private DeckPlaceManager _deckPlaceManager;

        public override void Open(Action done)
        {
            // The rows are filled before base.Open, so the window shows current values when it
            // appears.
            UpdateRows();

            base.Open(done);
        }

        public void OnResetButtonClicked()
        {
            AlertWindow alertWindow = UIManager.Instance.GetWindow<AlertWindow>();
            alertWindow.Prepare(ScriptLocalization.ALERT_TITLE, ScriptLocalization.RESET_STATS_BODY, ScriptLocalization.YES_BUTTON, ScriptLocalization.NO_BUTTON);
            // This subscription lasts only until the alert closes, so pressing reset again does
            // not leave the OK handler attached twice.
            alertWindow.OnOkButtonClicked += HandleAlertOkClicked;
            UIManager.Instance.OnWindowClose += HandleWindowClosed;
            UIManager.Instance.OpenWindow(alertWindow);
        }

        public void OnAchievementsButtonClicked()
        {
            PluginsManager.Instance.ShowAchievements();
        }

        public void OnLeaderboardsButtonClicked()
        {
            PluginsManager.Instance.ShowLeaderboards();
        }

        public void OnDoneButtonClicked()
        {
            UIManager.Instance.CloseActiveWindow();
        }

        private void HandleAlertOkClicked()
        {
            _deckPlaceManager.ResetStatistics();
            // The rows are refreshed at once because this window stays open under the alert.
            UpdateRows();
        }

        /// <summary>
        /// However the alert closes (yes, no, Escape or its backdrop), its answer is no longer awaited.
        /// </summary>
        private void HandleWindowClosed(UIWindow window)
        {
            if (window is AlertWindow)
            {
                ((AlertWindow)window).OnOkButtonClicked -= HandleAlertOkClicked;
                UIManager.Instance.OnWindowClose -= HandleWindowClosed;
            }
        }

        private void UpdateRows()
        {
            for (int i = 0; i < _rows.Count; i++)
            {
                _rows[i].Value = _deckPlaceManager.GetStatisticsPropertyValue(_rows[i].PropertyName);
            }
        }
    }
}
