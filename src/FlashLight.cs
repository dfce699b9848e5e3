using UnityEngine;

[RequireComponent(typeof(Light))]
public class FlashLight : MonoBehaviour
{
    public Light      light;
    public float      LightMult      = 2f;
    
    private float     initIntensity = 1f;

    private void Start()
    {
        if (!light) OnEnable();
    }

    void OnEnable()
    {
        if (!light)
        {
            light = this.GetComponent<Light>();
        }
        // Read on each enable, before any fading, so OnDisable can restore the starting brightness.
        initIntensity = light.intensity;
    }
    
    void OnDisable()
    {
        if (light) light.intensity = initIntensity;
    }
    
    void Update()
    {
        if (!light) return;
        // With LightMult 2, an intensity of 4 drains in two seconds.
        light.intensity -= LightMult * Time.deltaTime;
    }
}
