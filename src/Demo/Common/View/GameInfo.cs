/*
 * Refreshes two labels from the shared game config for one game type, checking every tenth frame
 * and rewriting them only when that type's user count has changed since the last write.
 */
using UnityEngine;
using Demo.Common.Model;

namespace Demo.Common.View
{
    public class GameInfo : MonoBehaviour {

        public int gameType;
        public UILabel labelLimit;
        public UILabel labelUserCount;

        private int lastUserCount = 0;
        void Update()
        {
            if (labelLimit != null && labelUserCount != null)
            {
                if (Time.frameCount % 10 == 0)
                {
                    // A type missing from the map leaves both labels as they are. Only userCount
                    // is compared, so a change to the limit value alone appears only at the next
                    // count change.
                    if (GameConfig.GameConfigMap.ContainsKey(gameType) && lastUserCount != GameConfig.GameConfigMap[gameType].userCount)
                    {
                        lastUserCount = GameConfig.GameConfigMap[gameType].userCount;
                        labelUserCount.text = lastUserCount + "";
                        
                        // Types above 10 show the sign-up gold; types 10 and below show the
                        // minimum cannon multiple.
                        if(gameType>10){
                            labelLimit.text = GameConfig.GameConfigMap[gameType].SignupGold + "";
                        }else{
							labelLimit.text = GameConfig.GameConfigMap[gameType].NeedMinCannonMultiple + "";
                        }
                    }
                }
            }
        }
        // Use this for initialization
        void Start () {
	    
        }
    }
}
