using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
 
/// <summary>
/// Loads level in the background and activates it only when the 9 s fill and the load are both
/// done.
/// </summary>
public class LoadingScene : MonoBehaviour {
	 
	public Image Image; //NOTE: reference to the images that will be animated while loading
	public Image fill; //NOTE: image used to show image loading status
	private AsyncOperation async;
	public Image blackImage;
	public string level; // input the name of scene that you want to load

	private float n;
	private int value;
	bool fillDone;
	bool loadDone;


	void Start(){

		PlayerPrefs.SetInt ("BetScene", 0);	
		Time.timeScale = 1;
		fillDone = false;
		loadDone = false;
		Time.timeScale = 1f;
		// Zero-length tween defers starting the load to DOTween's completion callback.
		fill.DOFillAmount (0f,0f).OnComplete (()=>{

			async = SceneManager.LoadSceneAsync (level);
			// Unity stops async progress at 0.9 until activation is allowed, hence the 0.9 check
			// in _Loading.
			async.allowSceneActivation = false;
			_Loading ();
		});

		fill.DOFillAmount (1, 9f).SetEase(Ease.Linear).OnComplete(()=>{fillDone = true;});
	}

	void FixedUpdate () {

		// Flags reset first so activation is scheduled once.
		if (fillDone && loadDone) {
			
			fillDone = false;
			loadDone =	false;
			Invoke ("activation", 0.2f);
		}
	}

	private void Awake()
	{
	}



	/// <summary>
	/// Polls progress again each time the zero-length fill tween completes.
	/// </summary>
	public void _Loading(){

		if (async.progress >= 0.9f) {
			
			Image.DOFillAmount (1,0).OnComplete (()=>{
				loadDone = true;
			}).WaitForCompletion ();

		} else {

			Image.DOFillAmount (async.progress, 0).OnComplete (()=>{

				Invoke("_Loading",0f);
			}).WaitForCompletion ();
		}


	}

	void activation(){
		async.allowSceneActivation = true;
	}

	void onblackscreen(){

		blackImage.gameObject.SetActive (true);
	}

}
