using UnityEngine;
 
 /// <summary>
 /// The space key toggles this camera's replacement shader. The first press turns it on.
 /// </summary>
 public class Ripple : MonoBehaviour
 {
		Shader shader;
		bool button=false;
					
		void Awake()
		{
			shader=Shader.Find("Aubergine/Replacement/Ripple");
		}
	
		void Update()
		{					
			if(Input.GetKeyDown("space"))
			{
				button=!button;
							
				if(button)
				{
					transform.camera.SetReplacementShader(shader,null);
				}
				else{
					transform.camera.ResetReplacementShader();
				}
			}					
		}
} 
