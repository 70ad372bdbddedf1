using UnityEngine;
 
 /// <summary>
 /// The space key toggles this camera's replacement shader. The first press turns it on.
 /// </summary>
 public class SobelEdge03 : MonoBehaviour
 {
		Shader shader;
		bool button=false;
					
		void Awake()
		{
			shader=Shader.Find("Aubergine/Replacement/SobelEdge03");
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
