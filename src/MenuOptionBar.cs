using UnityEngine;

public class MenuOptionBar : MenuButtonAction
{
    public GameObject start;
    public GameObject end;
    private Vector3 direction;

    public GameObject knob;
    public GameObject bar;

    public GameObject emptyButton;

    /// <summary>
    /// Slider position from 0 to 1; the arrow steps and AdjustToPosition clamp it to that range.
    /// </summary>
    public float variableValue;

    private void Start()
    {
        Bar barScript = bar.AddComponent<Bar>();
        barScript.menuButton = this;

        BarKnob knobScript = knob.AddComponent<BarKnob>();
        knobScript.menuButton = this;

        if (emptyButton)
        {
            BarEmptyButton emptyButtonScript = emptyButton.AddComponent<BarEmptyButton>();
            emptyButtonScript.menuButton = this;
        }

        direction = end.transform.position - start.transform.position;
    }

    /// <summary>
    /// Runs every frame, and SetToPosition calls Action, so the knob and the stored option follow
    /// variableValue on every frame.
    /// </summary>
    private void Update()
    {
        SetToPosition();
    }

    public override void Action()
    {
        (Options.optionTable[valueName] as Options.Option).Value = variableValue;
        Options.OptionsGotChanged();
    }

    public override void InputLeft()
    {
        variableValue -= 0.05f;

        if (variableValue < 0)
            variableValue = 0;

        Action();
    }

    public override void InputRight()
    {
        variableValue += 0.05f;

        if (variableValue > 1)
            variableValue = 1;

        Action();
    }

    public void SetToPosition()
    {
        // The knob's x is start.x plus the value's share of the span: with start at 0.2, end at
        // 0.8 and a value of 0.5, the knob lands at 0.5. It keeps start's y and a depth of 2.
        Vector3 v = new Vector3(start.transform.position.x + direction.x * variableValue, start.transform.position.y, 2);

        knob.transform.position = v;

        Action();
    }

    public void AdjustToPosition(Vector3 pos)
    {
        // Pixel input is turned into screen fractions before it is compared with the start
        // position. On a 1000-pixel-wide screen, a touch at 500 gives 0.5; with start at 0.2 and a
        // span of 0.6, the value becomes 0.5.
        Vector3 viewportPosition = new Vector3(pos.x / Screen.width, pos.y / Screen.height, 2);

        Vector3 rel = viewportPosition - start.transform.position;

        float value = rel.x / direction.x;

        if (value > 1)
            value = 1;
        if (value < 0)
            value = 0;

        variableValue = value;

        Vector3 v = new Vector3(pos.x, start.transform.position.y, 2);

        knob.transform.position = v;
    }

    public void Empty()
    {
        variableValue = 0;

        Vector3 v = new Vector3(start.transform.position.x * variableValue, start.transform.position.y, 2);

        knob.transform.position = v;

        Action();
    }

    public override void GotSelected()
    {
        print("Selektiere");
    }

    public override void GotDeselected()
    {
        print("Deselektiere");
    }

    public override void UpdateState()
    {
        Options.Option opt = Options.optionTable[valueName] as Options.Option;

        variableValue = opt.Value;
        SetToPosition();

        Options.OptionsGotChanged();
    }
}
