/*
 * Base for tutorials. A subclass calls one of the Play methods, which places a prefab instance
 * under a UI parent. It then checks TerminateCondition at the end of every frame and destroys the
 * instance once it holds. With replay set, it calls PlayTutorial again after secondsBeforeReplay
 * if ReplayCondition holds. Each replay schedules the next check, so it repeats while the
 * condition stays true.
 */
using UnityEngine;
using System.Collections;

public abstract class TutorialBase : MonoBehaviour
{

	public RectTransform tutorialPrefab;

	private RectTransform tutorialInstance;

	public bool replay;
    public int secondsBeforeReplay = 20;
    public abstract bool ReplayCondition();

    private UIOverSceneObject uiOvrObj;

	private Coroutine terminateCoroutine;

	public void PlayTutorialOverObject(Transform uiParent, Transform sceneParent)
	{
		PlayTutorial(uiParent);

		uiOvrObj = tutorialInstance.GetComponent<UIOverSceneObject>();

		// Without a UIOverSceneObject on the prefab, the instance stays where PlayTutorial put it.
		if (uiOvrObj)
		{
			uiOvrObj.root = sceneParent;
		}
	}

    public void PlayTutorialOverUI(Transform uiParent, RectTransform parent)
    {
        PlayTutorial(uiParent);

        tutorialInstance.transform.position = parent.transform.position;
    }

	public void PlayTutorial(Transform parent)
    {
		tutorialInstance = Instantiate(tutorialPrefab);
		// Passing false keeps the prefab's local layout under the new parent.
		tutorialInstance.transform.SetParent(parent, false);

        if (replay)
            StartCoroutine(ReplayTutorial(parent));

		terminateCoroutine = StartCoroutine(CheckForTerminate());
	}

	/// <summary>
	/// By default the tutorial never ends by itself.
	/// </summary>
	public virtual bool TerminateCondition()
	{
		return false;
	}

    IEnumerator ReplayTutorial(Transform parent)
    {
        yield return new WaitForSeconds(secondsBeforeReplay);

        if (ReplayCondition())
        {
            PlayTutorial(parent);
        }
    }

	IEnumerator CheckForTerminate()
    {
        while (true)
        {
            if (TerminateCondition())
            {
				// The coroutine stops itself through the stored handle after the instance is
				// destroyed.
				StopCoroutine (terminateCoroutine);

                Destroy(tutorialInstance.gameObject);

                yield return 0;
            }
            else
                yield return new WaitForEndOfFrame();
        }
    }
}
