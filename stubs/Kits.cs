// Plain stand-ins for the asset-store kits that the scripts call: NGUI (UISprite), the minimap
// (NJGMapItem) and the sniper kit (AS_BulletHiter, AS_Bullet, DamageManager). Not the kits.
using System;
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public int width;
}

public class NJGMapItem : MonoBehaviour
{
	public int type;
}

public class AS_Bullet : MonoBehaviour { }

public class DamageManager : MonoBehaviour { }

public class AS_BulletHiter : MonoBehaviour
{
	public GameObject RootObject;

	public virtual void OnHit(RaycastHit hit, AS_Bullet bullet) { }

	public void AddAudio(Vector3 point)
	{
		Console.WriteLine("Hit sound at " + point);
	}
}
