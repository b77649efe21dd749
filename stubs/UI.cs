// Stand-in for the Unity engine: the UI and TextMeshPro parts the scripts use. Nothing is drawn.
using System;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    /// <summary>The value is kept between minValue (0) and maxValue.</summary>
    public class Slider : MonoBehaviour
    {
        [SerializeField] float m_MaxValue = 1f;
        [SerializeField] float m_Value;

        public float minValue => 0f;
        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; this.value = m_Value; } }
        public float value { get => m_Value; set => m_Value = Math.Clamp(value, minValue, m_MaxValue); }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text;
    }

    public class TMP_Dropdown : MonoBehaviour
    {
        public int value;
    }

    public abstract class TMP_InputValidator : ScriptableObject
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
}
