/*
 * Shows money in a child Text. In TotalMoney mode it reads the saved total straight each frame. In
 * LevelMoney mode it counts the money earned this level up toward a target. Start resets the
 * shared level money to zero. When that value changes, counting restarts from the shown amount and
 * climbs each frame by the gap times unscaled delta time, but by at least 1. A large gain
 * therefore takes about a second whatever the time scale.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HUD
{
  /// <summary>
  /// Shows Money value on GUI.
  /// </summary>
  [AddComponentMenu("Scripts/GUI/HUD/Money")]
  public class Money : MonoBehaviour
  {
    int updateStartMoney;
    Text moneyText;

    int currentMoney;
    int targetMoney;

    public MoneyData moneyData;

    public enum MoneyData
    {
      TotalMoney,
      LevelMoney
    }
    
    void Start()
    {
      moneyText = GetComponentInChildren<Text>();
      // Resets the shared level money so each level starts counting from zero.
      PlayerProgressInstance.instance.moneyLevel = 0;
      targetMoney = PlayerProgressInstance.instance.moneyLevel;
      moneyText.text = currentMoney.ToString();
    }


    
    void SetMoneyUpdateStart()
    {
      targetMoney = PlayerProgressInstance.instance.moneyLevel;
      updateStartMoney = currentMoney;
    }

    /// <summary>
    ///   Slightly animates money update.
    /// </summary>
    void Update()
    {
      if(moneyData == MoneyData.TotalMoney)
        moneyText.text = PlayerProgressInstance.instance.data.money.ToString();
      else
      {
        if (targetMoney != PlayerProgressInstance.instance.moneyLevel)
          SetMoneyUpdateStart();
        
        if(currentMoney < targetMoney)
        {
          // Example: from 0 to 300 at 60 fps each step is 5, reaching 300 in about one second; a
          // gain of 10 steps by 1 and takes 10 frames.
          float timeNeeded = targetMoney-updateStartMoney;
          float oneStep = timeNeeded * Time.unscaledDeltaTime;
          
          currentMoney += Mathf.CeilToInt(Mathf.Max(1, oneStep));
          // Keeps the last step from passing the target.
          currentMoney = Mathf.Clamp(currentMoney, 0, targetMoney);
        }
        
        moneyText.text = currentMoney.ToString();
      }
    }
  }
}
