/*
 * Fires one bullet per Fire message. It plays the sound and shows the muzzle flash for 0.1
 * seconds. The bullet ignores the listed colliders, takes this gun's side and, when an aircraft is
 * linked, starts at its ground velocity plus a forward push. FireWithTarget does not use its
 * target.
 */
using UnityEngine;
using System.Collections;

public class SimMachineGun : MonoBehaviour
{
    public GameObject ownerGO;
    public SimAircraft simAircraft;

    public Collider[] collidersToIgnore;

    Transform t;
    public GameObject goBullet;
    public GameObject muzzleFlash;
    public bool bulletOutAtMuzzle = true;
    public float mySide = 1f;

    // Use this for initialization
    void Start()
    {
        t = transform;
        muzzleFlash.SetActive(false);
    }

    void FireWithTarget(Transform target)
    {   
        // The Fire message reaches this object and its children, so every gun under it fires once.
        BroadcastMessage("Fire");            
}

    IEnumerator Fire()
    {
        if (audio)
        {
            audio.Play();
        }
        muzzleFlash.SetActive(true);

        GameObject goBulletNew;
        if (bulletOutAtMuzzle)
        {
            goBulletNew = (GameObject)Instantiate(goBullet, muzzleFlash.transform.position, t.rotation);
        }
        else
        {
            goBulletNew = (GameObject)Instantiate(goBullet, t.position, t.rotation);
        }
            foreach (Collider myCollider in collidersToIgnore)
            {
                Physics.IgnoreCollision(goBulletNew.collider, myCollider);
            }
       
        // Projectiles such as SimBullet and SimRocket receive SetSide and store it for their
        // damage messages.
        goBulletNew.BroadcastMessage("SetSide", mySide);

        if (simAircraft)
        {
            goBulletNew.rigidbody.velocity = simAircraft.vFuseGndSpeed;
        }
        // The force acts along the bullet's own forward axis, which matches the gun's rotation at
        // spawn.
        goBulletNew.rigidbody.AddRelativeForce(Vector3.forward * 4000f);

        yield return new WaitForSeconds(0.1f);
        muzzleFlash.SetActive(false);      
    }
}
