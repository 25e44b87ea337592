/*
 * Makes every material on this object's MeshRenderer glow in a sine pulse between black and
 * yellow. Start enables emission on the renderer's material instances and turns the component off
 * when the interval is zero, so that Update never divides by zero.
 */
using jp.co.Fentatro.CQCommon.Common;
using System.Collections.Generic;
using UnityEngine;

namespace jp.co.Fentatro.CQHandG.Game
{
    public class LightBlink : MonoBehaviour
    {
        public float m_fInterval = 0f;
        public float m_fSwing = 0f;
        public float m_fPivot = 0f;
        public float m_fTimer = 0f;
        public List<Material> material_list = new List<Material>();

        private void Start()
        {
            material_list.Clear();
            var renderer = GetComponent<MeshRenderer>();
            var materials = renderer.materials;
            foreach (var material in materials)
            {
                material.EnableKeyword("_EMISSION");
                material_list.Add(material);
            }

            m_fTimer = 0f;
            if (m_fInterval == 0f)
            {
                enabled = false;
            }
        }

        private void Update()
        {
            m_fTimer += Time.deltaTime;
            var angle = m_fTimer / m_fInterval * 360f;
            // Example: with swing 0.5, pivot 0.5 and interval 2, at t = 0.5 the angle is 90 and
            // the level is 1, which gives full yellow. At t = 1.5 the level is 0, which gives
            // black. Lerp clamps any level outside 0 to 1.
            var level = m_fSwing * Mathf.Sin(angle * Mathf.Deg2Rad) + m_fPivot;
            var col = Color.Lerp(Color.black, Color.yellow, level);
            foreach (var material in material_list)
            {
                material.SetColor("_EmissionColor", col);
            }
        }
    }
}
