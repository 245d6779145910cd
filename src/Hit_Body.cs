/*
 * Reacts to a bullet hit on this body part: an Animal-tagged collider gets its AttackScript isDead
 * counter raised by one, then hit audio plays and the base handler runs.
 */
using UnityEngine;

public class Hit_Body : AS_BulletHiter
{
    public int Suffix;
    public DamageManager damageManage;
    public float DamageMult = 1f;
    // Start is called before the first frame update
    void Start()
    {
        // Looks up damageManage on RootObject only when none was assigned beforehand.
        if(this.damageManage == null)
        {
            this.damageManage = this.RootObject.GetComponent<DamageManager>();
        }
    }

    public override void OnHit(RaycastHit hit, AS_Bullet bullet)
    {
        if (hit.collider.gameObject.tag.Equals("Animal"))
        {
            hit.collider.gameObject.GetComponent<AttackScript>().isDead += 1;
        }
        this.AddAudio(hit.point);
        base.OnHit(hit, bullet);

    }
}
