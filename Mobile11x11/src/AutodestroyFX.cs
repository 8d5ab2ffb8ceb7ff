/*
 * Polls the attached particle system every frame. Once no particle is alive, it unregisters the
 * object from FXCamera and destroys it.
 */
using UnityEngine;
using Mobile11x11;

public class AutodestroyFX : MonoBehaviour
{
    protected ParticleSystem _sys;

    void Start()
    {
        _sys = GetComponent<ParticleSystem>();
    }

    void Update()
    {
        if (_sys && !_sys.IsAlive())
        {
            FXCamera.Instance.RemoveFX(this.gameObject);
            Destroy(this.gameObject);
        }
    }
}
