/*
 * Holds one param string for ITask; inside this namespace the class name takes precedence over the
 * imported System.Threading.Tasks.Task.
 */
using System;
using System.Threading.Tasks;

namespace Belmemex.client.Public
{
    /// <summary>
    /// Task 
    /// </summary>
    public class Task : ITask
    {
        #region ITask
        public System.String param { get; set; }
        #endregion ITask

        #region Constructeur

        #endregion Constructeur

    }
}
