/*
 * Shows one of eight damage-direction images, children dir0 to dir7, pointing toward the pawn that
 * dealt the damage. Show measures the angle from the view direction to the enemy, maps it to a 45°
 * sector, activates that image and records the time. Update hides each image one second after its
 * last record. Start registers this component with the HUD and builds the slots, so it must run
 * before Show.
 */
using UnityEngine;

/// <summary>
/// One indicator slot: its image and the time it was last shown, with 0 meaning idle.
/// </summary>
class DamageDir
{
	public GameObject img;
	public float startTime;
}

//普通伤害的方向指针，爆头伤害的方向指针由FCrosshair的Hit脚本管理
public class FDamageDirection : MonoBehaviour 
{
	
	DamageDir[] dirs = new DamageDir[8];
	
	const float displayTimeout = 1.0f;
	
	// Use this for initialization
	void Start () 
	{
		if( FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
		{
			FPlayerController.Instance.myHUD.damageDirection = this;
		}

		for(int i=0; i<8; ++i)
		{
			dirs[i] = new DamageDir();
			dirs[i].img = transform.FindChild("dir"+i).gameObject;
		}
		
		HideDirections();
	}
	
	// Update is called once per frame
	void Update () 
	{
		for(int i=0; i<8; ++i)
		{
			if (dirs[i] == null)
				continue;
			
			//自动关闭伤害方向指示器
			if(dirs[i].startTime > 0 && Time.time > dirs[i].startTime + displayTimeout)
			{
				dirs[i].img.SetActive(false);
				dirs[i].startTime = 0;
			}
		}
	}
	
	//计算定向伤害口子
	float AngleDir (Vector3 v1, Vector3 v2, Vector3 up) 
	{	
		// Returns +1 or -1 for which side of v1 v2 lies around up. Mathf.Sign gives 1 for zero, so
		// parallel vectors count as positive.
		return Mathf.Sign(Vector3.Dot (Vector3.Cross (v1, v2), up));
	}

	public void Show(FPawn enemy, FPawn self)
	{
		if (enemy == null || enemy.isDead)
			return;

		if(FGlobalMiscData.Instance.isFreeMoveMode == true)
		{
			OnShowFreeMode(enemy, self);
		}
		else
		{
			Vector3 targetPt = enemy.transform.position;
			Vector3 myPt = self.transform.position;
			if(Camera.main == null)
			{
				return;
			}
			Vector3 cameraPt = Camera.main.transform.position;
			Vector3 up = self.transform.up;

			// Heights are zeroed so only the horizontal bearing counts, and the camera-to-player
			// line serves as forward.
			targetPt.y = 0;
			myPt.y = 0;
			cameraPt.y = 0;

			Vector3 dirToEnemy = targetPt - myPt;
			Vector3 dirToCamera = myPt - cameraPt;

			float angle = Vector3.Angle(dirToCamera, dirToEnemy); 
			float sign = AngleDir(dirToCamera, dirToEnemy, up);

			if(sign < 0.0f)
			{
				// Vector3.Angle gives 0 to 180, so the negative side is mapped to 180 to 360; for
				// example, 90 on that side becomes 270, which gives index 6.
				angle = 360.0f - angle;
			}

			int dirIndex = (int)(angle/45.0f);
			// An angle of exactly 360 (0 on the negative side) would give index 8, so it is
			// clamped to 7.
			dirIndex = Mathf.Clamp(dirIndex, 0, (dirs.Length-1));
			DamageDir dd = dirs[dirIndex];
			dd.img.SetActive(true);
			dd.startTime = Time.time;
		}
	}

	protected void OnShowFreeMode(FPawn enemy, FPawn self)
	{
		if (enemy == null || enemy.isDead)
			return;

		if(Camera.main == null)
		{
			return;
		}

        // Free mode uses the camera's forward and up and full 3D vectors, so height differences
        // affect the angle.
        Vector3 dirToCamera = Camera.main.transform.forward;

        Vector3 dirToEnemy = enemy.transform.position - self.transform.position;
        float angle = Vector3.Angle(dirToCamera, dirToEnemy);
        float sign = AngleDir(dirToCamera, dirToEnemy, Camera.main.transform.up);

		if(sign < 0.0f)
		{
			angle = 360.0f - angle;
		}
		
		int dirIndex = (int)(angle/45.0f);
		dirIndex = Mathf.Clamp(dirIndex, 0, (dirs.Length-1));
		DamageDir dd = dirs[dirIndex];
		dd.img.SetActive(true);
		dd.startTime = Time.time;
	}
	
	private void HideDirections()
	{
		for(int i=0; i<8; ++i)
			dirs[i].img.SetActive(false);
	}
}
