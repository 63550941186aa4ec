/*
 * Scores the year's city objectives into task points, shows each result in a task list and
 * animates the running total on screen. OnNextYear opens the tasks window and scores each
 * objective through ShowTasksPoints, which adds the positive results into newTasksPoints.
 * StoreTasksPoints then adds that sum to the total in GlobalParameters.TasksPoints and
 * PlayerPrefs, and clears the per-year counters. RefreshTasksPoints then animates the displayed
 * counter. ResetObjectivesList sets showObjectiveList, which makes the next RefreshTasksPoints
 * skip the animation once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.GameGUI.Tasks{
    public class TasksPointsManagement : MonoBehaviour{
        public GameObject displayPanel;
        public GameObject taskListParrent;
        public GameObject displayHappinessPoints;
        public GameObject displayEmploymentPoints;
        public GameObject displayPolutionPoints;
        public GameObject displayCriminalityPoints;
        public GameObject displaySpecialBuildingsPoints;
        public GameObject displaySolvedAlertsPoints;

        public UI_Main uiMainRef;

        /// <summary>
        /// For level objectives these are the divisors of the level change. A negative value flips
        /// the sign, so a fall in pollution or criminality scores positive. happinessMultiplicator
        /// is also the step size of the counter animation.
        /// </summary>
        private const int happinessMultiplicator = 10;
        private const int employmentMultiplicator = 2;
        private const int polutionMultiplicator = -5;
        private const int criminalityMultiplicator = -1;
        private bool showObjectiveList;
        private int newTasksPoints;
        /// <summary>
        /// The bonus is indexed by objective position: 0 to 3 are the level objectives and 4 to 5
        /// the counted ones, as in OnNextYear. ResetObjectivesList indexes it by child position, so
        /// more than 7 task rows would throw IndexOutOfRangeException.
        /// </summary>
        private int[] BonusPoints = { 100, 100, 100, 100, 50, 10, 0 };

        /// <summary>
        /// Zeroes the stored and in-memory totals and the per-year counters, so the next year
        /// starts from an empty score.
        /// </summary>
        public void ResetTasksPointsNo() {
            PlayerPrefs.SetInt("TasksPoints", 0);
            GlobalParameters.TasksPoints = 0;
            GlobalParameters.UpgradesBuildingsNo = 0;
            GlobalParameters.SolvedAlertsNo = 0;
            GlobalParameters.SpecialBuildingsNo = 0;
            displayPanel.GetComponent<Text>().text = GlobalParameters.TasksPoints.ToString();
            newTasksPoints = 0;
        }

        public void ResumeTasksPoints() {
            // PlayerPrefs.GetInt returns 0 when the key was never written, so a fresh player
            // resumes at 0.
            GlobalParameters.TasksPoints = PlayerPrefs.GetInt("TasksPoints");
            displayPanel.GetComponent<Text>().text = GlobalParameters.TasksPoints.ToString();
        }

        public void OnNextYear() {
            // Cleared first so that only this year's objectives are summed; ShowTasksPoints
            // accumulates into it.
            newTasksPoints = 0;
            uiMainRef.LaunchWindow("TasksPanel");
            // The level objectives are all measured against a fixed old level: 0 for happiness and
            // employment, and 1 for pollution and criminality.
            ShowTasksPoints(GameAsset.HappinessLevel, 0, displayHappinessPoints, happinessMultiplicator, BonusPoints[0], true);
            ShowTasksPoints(GameAsset.EmploymentLevel, 0, displayEmploymentPoints, employmentMultiplicator, BonusPoints[1], true);
            ShowTasksPoints(GameAsset.PollutionLevel, 1, displayPolutionPoints, polutionMultiplicator, BonusPoints[2], true);
            ShowTasksPoints(GameAsset.CriminalityLevel, 1, displayCriminalityPoints, criminalityMultiplicator, BonusPoints[3], true);
            // Counted objectives score count times bonus, for example 2 special buildings × 50 =
            // 100 points.
            ShowTasksPoints(0, 0, displaySpecialBuildingsPoints, GlobalParameters.SpecialBuildingsNo, BonusPoints[4], false);
            ShowTasksPoints(0, 0, displaySolvedAlertsPoints, GlobalParameters.SolvedAlertsNo, BonusPoints[5], false);

            // StoreTasksPoints leaves newTasksPoints untouched, so RefreshTasksPoints still
            // animates this year's gain. The display still shows the old total, which is where the
            // count-up starts.
            StoreTasksPoints();
            RefreshTasksPoints();
        }

        void StoreTasksPoints() {
            GlobalParameters.SpecialBuildingsNo = 0;
            GlobalParameters.UpgradesBuildingsNo = 0;
            GlobalParameters.SolvedAlertsNo = 0;
            GlobalParameters.TasksPoints += newTasksPoints;
            PlayerPrefs.SetInt("TasksPoints", GlobalParameters.TasksPoints);
        }

        /// <summary>
        /// Level mode takes (currentLevel - oldLevel) / multiplicator × 100, truncates it to a
        /// whole number and multiplies by the bonus. For example, happiness 0.5 gives 0.5 / 10 ×
        /// 100 = 5, and 5 × 100 = 500. Pollution 0.5 gives (0.5 - 1) / -5 × 100 ≈ 10, which becomes
        /// 1000. Count mode just multiplies the count by the bonus.
        /// </summary>
        void ShowTasksPoints(float currentLevel, float oldLevel, GameObject displayObject, int multiplicator, int bonusPoint, bool calculateLevel = true) {
            double newPoint = 0;
            if (calculateLevel) {
                newPoint = Math.Truncate((currentLevel - oldLevel) / multiplicator * 100) * bonusPoint;
            }
            else {
                newPoint = multiplicator * bonusPoint;
            }

            // A result of zero or less changes nothing: the row keeps the text and hidden tick
            // that ResetObjective gave it, and nothing is added to the total.
            if (newPoint > 0) {
                displayObject.GetComponent<Text>().text = "+" + newPoint.ToString();
                // The displayed text sits two levels below its row, so parent.parent reaches the
                // row and its "Tick" child. This is the same layout ResetObjective expects (row →
                // Points → PointsText, row → Tick).
                displayObject.transform.parent.parent.Find("Tick").GetComponent<Image>().enabled = true;
                newTasksPoints += (int)newPoint;
            }
        }

        public void ResetObjectivesList() {
            for (int i = 0; i < taskListParrent.transform.childCount; i++) {
                // Each row gets the bonus at its own index, so the task rows must be in the same
                // order as BonusPoints.
                ResetObjective(taskListParrent.transform.GetChild(i).gameObject, BonusPoints[i]);
            }
        }

        void ResetObjective(GameObject displayObject, int bonusPoint) {
            // Makes the next RefreshTasksPoints skip its count-up animation.
            showObjectiveList = true;
            displayObject.transform.Find("Points").Find("PointsText").GetComponent<Text>().color = new Color32(254, 253, 67, 255);
            displayObject.transform.Find("Tick").GetComponent<Image>().enabled = false;
            // Restores the row to its unscored look: the fixed highlight colour, a hidden tick and
            // the full bonus value.
            displayObject.transform.Find("Points").Find("PointsText").GetComponent<Text>().text = bonusPoint.ToString();
        }

        public void RefreshTasksPoints() {
            // The flag is read once and then always cleared, so only one refresh after a list
            // reset is skipped.
            if (!showObjectiveList) {
                StartCoroutine(CountAndShowPoints(newTasksPoints));
            }
            showObjectiveList = false;
        }

        /// <summary>
        /// Runs one step per frame, counting up from the number currently shown, so displayPanel
        /// must hold a plain integer for int.Parse. Counts up to 10 step by 1. Larger counts step
        /// by 10 and stop at existing + (count / 10) × 10; for example, 125 takes 12 frames and
        /// ends at existing + 120. A count of zero or less shows nothing.
        /// </summary>
        IEnumerator CountAndShowPoints(int count) {
            if (count > 0) {
                int existingPoints = int.Parse(displayPanel.GetComponent<Text>().text);
                if (count <= happinessMultiplicator) {
                    for (int i = 1; i <= count; i++) {
                        displayPanel.GetComponent<Text>().text = (existingPoints + i).ToString();
                        yield return null;
                    }
                }
                else {
                    for (int i = 1; i <= count / happinessMultiplicator; i++) {
                        displayPanel.GetComponent<Text>().text = (existingPoints + (i * happinessMultiplicator)).ToString();
                        yield return null;
                    }
                }
            }
        }
    }
}
