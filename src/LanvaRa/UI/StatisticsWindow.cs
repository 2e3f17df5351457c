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
            UpdateRows();

            base.Open(done);
        }

        public void OnResetButtonClicked()
        {
            AlertWindow alertWindow = UIManager.Instance.GetWindow<AlertWindow>();
            alertWindow.Prepare(ScriptLocalization.ALERT_TITLE, ScriptLocalization.RESET_STATS_BODY, ScriptLocalization.YES_BUTTON, ScriptLocalization.NO_BUTTON);
            alertWindow.OnOkButtonClicked += HandleAlertOkClicked;
            alertWindow.OnCancelButtonClicked += HandleAlertCancelClicked;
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
            AlertWindow alertWindow = UIManager.Instance.GetWindow<AlertWindow>();
            alertWindow.OnOkButtonClicked -= HandleAlertOkClicked;
            alertWindow.OnCancelButtonClicked -= HandleAlertCancelClicked;

            _deckPlaceManager.ResetStatistics();
            UpdateRows();
        }

        private void HandleAlertCancelClicked()
        {
            AlertWindow alertWindow = UIManager.Instance.GetWindow<AlertWindow>();
            alertWindow.OnOkButtonClicked -= HandleAlertOkClicked;
            alertWindow.OnCancelButtonClicked -= HandleAlertCancelClicked;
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
