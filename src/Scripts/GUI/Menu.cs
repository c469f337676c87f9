using UnityEngine;

[AddComponentMenu("Scripts/GUI/Menu")]

public class Menu : MonoBehaviour
{
	[Tooltip("The action of the button will be performed when user press \"ESCAPE\"")]
	public UnityEngine.UI.Button closeBtn;
	private RectTransform rectTrans;
	public bool pauseGame = true;

	void Awake()
	{
	  rectTrans = GetComponent<RectTransform>();
	  rectTrans.localPosition = new Vector2(0, 0);
	  Hide();
	}

	public void Show()
	{
		gameObject.SetActive(true);

		if( pauseGame )
		{
			PauseGame.SetPause( true );
		}
	}

	public void Hide()
	{
		gameObject.SetActive(false);

		if( pauseGame )
		{
			PauseGame.SetPause( false );
		}
	}

    public void Update()
	{
		if( Input.GetKeyUp(KeyCode.Escape) && closeBtn != null )
		{
			closeBtn.onClick.Invoke();
		}
	}
}
