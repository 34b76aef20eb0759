using UnityEngine;

public class CameraAround : MonoBehaviour
{
    public Transform target; // Objeto a redor da câmera.
    private float x; // Variaveis para rotacionar em torno de x.
    private float y; // Variaveis para rotacionar em torno de y.
    public float speed = 5f; // Ritmo/Velocidade da rotação.

    void Update()
    {

        if (Input.touchCount == 1)
        { // Se você tiver 1 dedo na tela.
            Touch touch = Input.GetTouch(0); // Verificando se é o primeiro dedo.

            if (touch.phase == TouchPhase.Moved)
            {
                // The drag delta is clamped to ±2 before scaling, so with speed 5 the target step
                // is at most 10 degrees per frame, and x eases toward it.
                x = Mathf.Lerp(x, Mathf.Clamp(touch.deltaPosition.x, -2, 2) * speed, Time.deltaTime * 5);

                // Faz as coisas quando você apenas está empurrando pela tela.
                Camera.main.fieldOfView = Mathf.Clamp(Camera.main.fieldOfView, 50, 60);
                // While dragging, the field of view eases toward 50 to zoom in.
                Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 50, Time.deltaTime * 3);
            }
        }
        else
        {
            // When idle, x eases toward speed*deltaTime, so speed 5 gives about 5 degrees per
            // second.
            x = Mathf.Lerp(x, speed * Time.deltaTime, Time.deltaTime * 5);

            // Faz as coisas quando você não está tocando na tela.
            Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 60, Time.deltaTime * 3);
        }

        // x is the angle in degrees applied this frame, around world up through the target.
        transform.RotateAround(target.position, Vector3.up, x); // Rotacionando em torno 

    }
}
