using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Demo.ForestBall.Model;
using Demo.ForestBall.Network;

namespace Demo.ForestBall.View
{
    /// <summary>
    /// The wheel: the animals stand on a ring (ringAnimals, evenly spaced, each with its
    /// AnimalSelfData.type) and the pointer turns several laps to stop on an animal of the
    /// result; then the lights, the sounds, the dance and the banker/player/tie mark show it.
    /// </summary>
    public class RotatePanel : MonoBehaviour
    {
        public GameObject pointer;
        public GameObject[] ringAnimals;
        public GameObject dsydsx;
        public UISprite spriteZXH;

        /// <summary>
        /// Seconds the pointer turns, and the full laps before it stops.
        /// </summary>
        private float rotateTime = 5f;
        private int rotateLaps = 4;
        private float currentAngle = 0;
        private GameResult current;

        public void ShowRotate(GameResult result)
        {
            current = result;
            StopAllCoroutines();
            spriteZXH.gameObject.SetActive(false);
            StartCoroutine(Rotate(result));
        }

        /// <summary>
        /// Ring index the pointer stops on: a random animal of the result's type (any animal for
        /// big four).
        /// </summary>
        private int GetGoal(int animalType)
        {
            List<int> list = new List<int>();
            for (int i = 0; i < ringAnimals.Length; i++)
            {
                if (animalType == 4 || ringAnimals[i].GetComponent<AnimalSelfData>().type == animalType)
                {
                    list.Add(i);
                }
            }
            if (list.Count == 0)
            {
                return 0;
            }
            return list[Random.Range(0, list.Count)];
        }

        private IEnumerator Rotate(GameResult result)
        {
            SoundForestBall.PlayRotate();
            int goal = GetGoal(result.animalType);
            float step = 360f / Mathf.Max(1, ringAnimals.Length);
            float from = currentAngle % 360f;
            float to = rotateLaps * 360f + goal * step;
            float passed = 0;
            while (passed < rotateTime)
            {
                passed += Time.deltaTime;
                float t = Mathf.Clamp01(passed / rotateTime);
                // Eases out: fast at first, slowing down onto the goal.
                float eased = 1f - (1f - t) * (1f - t) * (1f - t);
                currentAngle = from + (to - from) * eased;
                pointer.transform.localEulerAngles = new Vector3(0, 0, -currentAngle);
                yield return null;
            }
            currentAngle = to % 360f;
            pointer.transform.localEulerAngles = new Vector3(0, 0, -currentAngle);
            SoundForestBall.StopRotate();
            ShowResult(result);
        }

        private void ShowResult(GameResult result)
        {
            bool isNormal = result.isNormal == 1;
            ForestBallController.GetOne().backLightingPanel.ShowColorByResult(result.colorType, isNormal);
            if (isNormal)
            {
                SoundForestBall.PlayColorAnimal(result.colorType, result.animalType);
                SoundForestBall.PlayPuTongSound(Random.Range(0, 5));
            }
            else if (result.animalType == 4)
            {
                SoundForestBall.PlayDSX();
                SoundForestBall.PlayDaSiXi();
            }
            else
            {
                SoundForestBall.PlayDSY();
                SoundForestBall.PlayDaSanYuan();
            }
            for (int i = 0; i < ringAnimals.Length; i++)
            {
                if (result.animalType == 4 || ringAnimals[i].GetComponent<AnimalSelfData>().type == result.animalType)
                {
                    ringAnimals[i].GetComponent<AnimalModel>().PlayDancing();
                }
            }
            SoundForestBall.PlayAnimalSound(result.animalType);
            spriteZXH.gameObject.SetActive(true);
            spriteZXH.spriteName = ForestImgData.SetZXHName(result.zxhType);
            SoundForestBall.PlayZXHSound(result.zxhType);
        }

        /// <summary>
        /// Big three (all colors) or big four (all animals) banner for the current result.
        /// </summary>
        public void OpenDSYDSX()
        {
            dsydsx.SetActive(true);
            dsydsx.GetComponent<UISprite>().spriteName = current.animalType == 4 ? "dasixi" : "dasanyuan";
        }

        public void CloseDSYDSX()
        {
            dsydsx.SetActive(false);
        }
    }
}
