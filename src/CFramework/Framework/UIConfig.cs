/*
 * Maps panel types to their open and close effect lists; GetUIConfig returns the entry for T, or
 * null for any type not in the table.
 */
using System;
using System.Collections.Generic;

namespace CFramework
{
    public class UIConfig
    {
        public List<eUIEffect> m_inEffects;
        public List<eUIEffect> m_outEffects;

        /// <summary>
        /// UnlockPanel is the only configured panel, and it scales and fades both when opening and
        /// when closing.
        /// </summary>
        private static readonly Dictionary<Type, UIConfig> m_configs = new Dictionary<Type, UIConfig>
        {
            { typeof(UnlockPanel), new UIConfig(new List<eUIEffect> { eUIEffect.Scale, eUIEffect.Fade }, new List<eUIEffect> { eUIEffect.Scale, eUIEffect.Fade }) }
        };

        public UIConfig(List<eUIEffect> inEffects, List<eUIEffect> outEffects)
        {
            m_inEffects = inEffects;
            m_outEffects = outEffects;
        }

        public static UIConfig GetUIConfig<T>() where T : UIObject
        {
            return m_configs.TryGetValue(typeof(T), out var config) ? config : null;
        }
    }
}
