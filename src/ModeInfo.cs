/*
 * Lazily creates a singleton that survives scene loads and holds the PlayerPrefs key names for the
 * free-mode flags and for a saved car position and rotation. Its helpers read and write those
 * keys. GameStartSet zeroes the three mode flags only on the first launch, which is marked by a
 * separate key, so later calls leave saved values alone.
 */
using UnityEngine;

public class ModeInfo : MonoBehaviour {

	public string IsFreeMode = "IsFreeMode";
	public string FreeModeIsUnLock = "FreeModeIsUnLock";
	public string HaveEnteredFreeMode = "HaveEnteredFreeMode";
	public string carPosition_X = "carPosition_X";
	public string carPosition_Y = "carPosition_Y";
	public string carPosition_Z = "carPosition_Z";

	public string carAngle_X = "carAngle_X";
	public string carAngle_Y = "carAngle_Y";
	public string carAngle_Z = "carAngle_Z";

	private static ModeInfo sington;

	public static ModeInfo GetSington()
	{
		if (sington == null) {
			// The first call builds a new GameObject, keeps it across scenes and adds the
			// component to it. Later calls return that same instance.
			GameObject singtonObject=new GameObject();
			singtonObject.name="ModeInfoSington";
			DontDestroyOnLoad(singtonObject);
			sington=singtonObject.AddComponent<ModeInfo>();
		}
		return sington;
	}
		
	public void StoreCarPosition(Vector3 position,Vector3 angle)
	{
		PlayerPrefs.SetFloat (carPosition_X,position.x);
		PlayerPrefs.SetFloat (carPosition_Y,position.y);
		PlayerPrefs.SetFloat (carPosition_Z,position.z);

		PlayerPrefs.SetFloat (carAngle_X,angle.x);
		PlayerPrefs.SetFloat (carAngle_Y,angle.y);
		PlayerPrefs.SetFloat (carAngle_Z,angle.z);

	}

	public  Vector3 oldCarPosition()
	{
		// Axes that were never saved read as 0, so before any StoreCarPosition call this returns
		// Vector3.zero.
		return new Vector3 (PlayerPrefs.GetFloat (carPosition_X), PlayerPrefs.GetFloat (carPosition_Y), PlayerPrefs.GetFloat (carPosition_Z));
	}

	public Vector3 oldCarAngle()
	{
		return new Vector3 (PlayerPrefs.GetFloat (carAngle_X), PlayerPrefs.GetFloat (carAngle_Y), PlayerPrefs.GetFloat (carAngle_Z));
	}

	// Use this for initialization
	void Start () {
		GameStartSet ();
	}

	public void GameStartSet()
	{
		if (PlayerPrefs.GetInt ("FristTime_Set",0) == 0) {
			PlayerPrefs.SetInt (IsFreeMode, 0);
			PlayerPrefs.SetInt(FreeModeIsUnLock,0);
			PlayerPrefs.SetInt(HaveEnteredFreeMode,0);
			PlayerPrefs.SetInt("FristTime_Set",1);
		}
	}

	public bool IsInFreeMode()
	{
		return PlayerPrefs.GetInt (IsFreeMode,0)==1;
	}

	public void SetIsInFreeMode(bool flag)
	{
		PlayerPrefs.SetInt (IsFreeMode,flag?1:0);
	}

	public bool UnlockFreeMode()
	{
		// Answered by GameConfiguration rather than read here from the FreeModeIsUnLock key.
		return GameConfiguration.GetModeUnlockState ();
	}

	public int NowStarNumber()
	{
		int number = 0;
		// Sums nowStars over level indices 0 through 64, so each of those indices needs level
		// data.
		for (int i = 0; i < 65; i++) {
			number += Main.Sington().GetNowLevelData(i).nowStars;
		}
		return number;
	}
}
