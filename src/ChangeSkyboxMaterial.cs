using UnityEngine;

public class ChangeSkyboxMaterial : MonoBehaviour
{
    // store material to be inserted in skybox inspector
    [SerializeField] Material skyMaterial;

    void Awake()
    {
        
    }

    void Start()
    {
        // Without a material the scene keeps whatever skybox RenderSettings already holds.
        if (skyMaterial != null)
        {
            RenderSettings.skybox = skyMaterial;
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
