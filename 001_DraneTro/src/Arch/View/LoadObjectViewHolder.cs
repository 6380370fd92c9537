/*
 * Turns on the panels that match a load object's state. The loading, error and value panels each
 * follow their own flag, so more than one can be active at once, while the undefined panel shows
 * only when the state equals Undefined exactly. Panels or text left unassigned are skipped, and
 * the error text is copied on every call.
 */
using System;
using TMPro;
using UnityEngine;

namespace DraneTro.Arch.View
{
    [Serializable]
    public sealed class LoadObjectViewHolder
    {
        [SerializeField] 
        private GameObject m_loadingPanel;
        
        [SerializeField] 
        private GameObject m_valuePanel;
        
        [SerializeField] 
        private GameObject m_errorPanel;
        
        [SerializeField] 
        private GameObject m_undefinedPanel;

        [SerializeField] 
        private TMP_Text m_errorText;

        public void Set(ILoadObject model)
        {
            if (m_loadingPanel)
            {
                m_loadingPanel.SetActive((model.state & LoadObjectState.Loading) != 0);
            }

            if (m_errorPanel)
            {
                m_errorPanel.SetActive((model.state & LoadObjectState.Error) != 0);
            }
            
            if (m_valuePanel)
            {
                m_valuePanel.SetActive((model.state & LoadObjectState.Value) != 0);
            }

            if (m_undefinedPanel)
            {
                m_undefinedPanel.SetActive(model.state == LoadObjectState.Undefined);
            }

            if (m_errorText)
            {
                m_errorText.text = model.error;
            }
        }
    }
}
