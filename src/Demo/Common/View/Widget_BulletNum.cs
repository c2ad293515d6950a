/*
 * Holds a race's remaining and total bullet counts and mirrors each into its label; the count is
 * stored even when a label is not assigned, so code reading the public fields still sees current
 * values.
 */
using UnityEngine;

namespace Demo.Common.View
{
    /// <summary>
    /// Bullets in a race: left/total.
    /// </summary>
    public class Widget_BulletNum : MonoBehaviour
    {
        public UILabel labelCurrent;
        public UILabel labelTotal;

        public int currentBulletNum = 0;
        public int totalBulletNum = 0;

        public void SetCurrentBulletNum(int num)
        {
            currentBulletNum = num;
            if (labelCurrent != null)
            {
                labelCurrent.text = num.ToString();
            }
        }

        public void SetTotalBulletNum(int num)
        {
            totalBulletNum = num;
            if (labelTotal != null)
            {
                labelTotal.text = num.ToString();
            }
        }
    }
}
