/*
 * Starting off, each space press toggles this GameObject's camera between the Emboss replacement
 * shader, looked up once in Awake, and its normal shaders.
 */
using UnityEngine;
 
 public class Emboss : MonoBehaviour
 {
		Shader shader;
		bool button=false;
					
		void Awake()
		{
			shader=Shader.Find("Aubergine/Replacement/Emboss");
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
