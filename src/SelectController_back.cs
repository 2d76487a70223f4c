using UnityEngine;
using UnityEngine.UI;


public class SelectController_back : MonoBehaviour {

    public RectTransform panel; //Our panel
    public GameObject[] buttons; //Buttons in our panel
    public RectTransform center; //Center to compare the distance for each buttons

    private float[] distance; //All buttons' distance to the center
    public float[] distanRePosition; //All buttons' distance to the center
    public int distanRePoNum;
    private bool dragging = false; //Will be true, while we drag the panel
    private int buttonDistance; //Will hold the distance between the buttons
    private int minButtonNum; //To hold the number of the button, with smallest distance to center
    private int buttonLength; //Number of buttons
    void Start()
    {
        buttonLength = buttons.Length;
        distance = new float[buttonLength];
        distanRePosition = new float[buttonLength];
        buttonDistance = (int)Mathf.Abs(buttons[1].GetComponent<RectTransform>().anchoredPosition.x - buttons[0].GetComponent<RectTransform>().anchoredPosition.x);
    }

    void Update()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            distanRePosition[i] = center.GetComponent<RectTransform>().position.x
                - buttons[i].GetComponent<RectTransform>().position.x ;
            distance[i] = Mathf.Abs(distanRePosition[i]);

            
            if (distanRePosition[i] > distanRePoNum)
            {
                float curX = buttons[i].GetComponent<RectTransform>().anchoredPosition.x; 
                float curY = buttons[i].GetComponent<RectTransform>().anchoredPosition.y;

                Vector2 newAnchoredPos = new Vector2(curX + (buttonLength * buttonDistance), curY);
                buttons[i].GetComponent<RectTransform>().anchoredPosition = newAnchoredPos;
            }

            if (distanRePosition[i] < -distanRePoNum)
            {
                float curX = buttons[i].GetComponent<RectTransform>().anchoredPosition.x;
                float curY = buttons[i].GetComponent<RectTransform>().anchoredPosition.y;

                Vector2 newAnchoredPos = new Vector2(curX - (buttonLength * buttonDistance), curY);
                buttons[i].GetComponent<RectTransform>().anchoredPosition = newAnchoredPos;
            }
        }



        float minDistance = Mathf.Min(distance);// Get the min distance

        for (int a = 0; a < buttons.Length; a++)
        {
            if (minDistance == distance[a])
            {
                minButtonNum = a;
            }
        }

        if (!dragging)
        {
            LerpToButton(-buttons[minButtonNum].GetComponent<RectTransform>().anchoredPosition.x);
        }
    }

    void LerpToButton(float position)
    {
        float newX = Mathf.Lerp(panel.anchoredPosition.x, position, Time.deltaTime * 5f);
        Vector2 newPosition = new Vector2(newX, panel.anchoredPosition.y);

        panel.anchoredPosition = newPosition;
    }

    public void StartDrag()
    {
        dragging = true;
    }

    public void EndDrag()
    {
        dragging = false;
    }

    public void MoveRight() {
        LerpToButton(-buttons[minButtonNum].GetComponent<RectTransform>().anchoredPosition.x);
    }
}
