using UnityEngine;

public class MenuOptionSelectionGroup : MenuOptionSelection
{
    [System.Serializable]
    public class Option
    {
        public string name;
        public Options.OptionType type;
        /// <summary>
        /// Holds two value slots by default.
        /// </summary>
        public OptionValueTupel[] values = new OptionValueTupel[2];
    }

    [System.Serializable]
    public class OptionValueTupel
    {
        public bool StateIfBool;
        public float Value;
    }

    public Option[] groupOptions;

    private void Start()
    {
        for (int i = 0; i < options.Length; i++)
        {
            SelectionComponent s = options[i].AddComponent<SelectionComponent>();
            s.menuButton = this;
            s.index = i;
        }
    }

    public void SetOnly(int index)
    {
    }

    public override void Set(int index)
    {
    }

    public override void UpdateState()
    {
    }
}
