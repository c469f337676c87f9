/*
 * Chooses where the intro buttons lead by whether a save exists. With no save, the comic button
 * leads to the intro and the game button to the first level; otherwise both lead to the main menu.
 */
using UnityEngine;
using UnityEngine.Events;

[AddComponentMenu("Scripts/GUI/IntroManager")]
public class IntroManager : MonoBehaviour
{
  public UnityEvent proceedToIntro;
  public UnityEvent proceedToMainMenu;
  public UnityEvent proceedToFirstLevel;

  bool firstStart = true;

  void Start()
  {
    firstStart = !Serializer.SaveExists();
  }

  public void ProceedToComics()
  {
    if (firstStart)
      proceedToIntro.Invoke();
    else
      proceedToMainMenu.Invoke();
  }

  public void ProceedToGame()
  {
    if (firstStart)
      proceedToFirstLevel.Invoke();
    else
      proceedToMainMenu.Invoke();
  }
}
