/*
 * Single shared Modeler2DView built with isbackground false; the private constructor leaves
 * Instance as the only way to get one.
 */
using Csrs.Common.CommonEntities.Enumeration;
using devDept.Eyeshot;

namespace Csrs.Modeler
{
    class SingletonModeler2DView : Modeler2DView
    {
        #region Singleton

        private static SingletonModeler2DView m_instance ;
        
        private SingletonModeler2DView(bool isbackground) : base(isbackground)
        {
        }
        internal static SingletonModeler2DView Instance
        {
            get
            {
                // Created on the first read of Instance; every later read returns that same
                // object.
                if ( m_instance == null )
                {  
                    m_instance = new SingletonModeler2DView(false) ;
                }
                return m_instance ;
            }
            
        }  

        #endregion
    }
}
