using UnityEngine;
using System.Collections;

public class StoryOfLegend : MonoBehaviour
{
	private string expPath;
	private string logtxt;
	private bool alreadyLogged;
	private bool downloadStarted;
	private string uri ;
	public GameObject downloadButton;
	public UILabel msg;
	public UISlider progressBar;
	private WWW www;
	void Awake()
	{


	}
	// Use this for initialization
	void Start()
	{
		if (!GooglePlayDownloader.RunningOnAndroid())
		{
			
			msg.text="Use GooglePlayDownloader only on Android device!";
			return;
		}
		
		expPath = GooglePlayDownloader.GetExpansionFilePath();
		if (expPath == null)
		{
			msg.text = "External storage is not available!";
			return;
		}
		else
		{
			string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
			if (mainPath == null)
			{
				downloadButton.SetActive(true);
				msg.gameObject.SetActive(true);
			}
		}
		StartCoroutine(loadLevel());
	}

	
	// Update is called once per frame
	void Update()
	{
		if(www != null && !www.isDone)
		{
			
			progressBar.sliderValue=www.progress;
			
		}
	}
	/// <summary>
	/// Button action; loadLevel keeps polling until the fetched file's path exists.
	/// </summary>
	public void DownLoad()
	{
		GooglePlayDownloader.FetchOBB();

	}
	IEnumerator loadLevel()
	{
		string mainPath;
		do
		{
			
			yield return new WaitForSeconds (0.5F);
			mainPath = GooglePlayDownloader.GetMainOBBPath (expPath);
			
			
		}while(mainPath == null);

			// downloadStarted prevents a second load if the coroutine runs again.
			if(!downloadStarted)
			{   
				downloadStarted=true;
				uri="file://" + mainPath;
				www = WWW.LoadFromCacheOrDownload(uri, 0);
				yield return www;
				if (www.error == null)
				{
					Handheld.PlayFullScreenMovie("intro-480p.mov", Color.black, FullScreenMovieControlMode.Hidden);
					TransformControl.Instance.TransformScene(GotoType.main,"Menu");

				}
				
			}
		

	}
}
