/*
 * Serializable enum of academic degree kinds, each given an explicit number from 0 through 11.
 */
namespace DataStore.Domain
{
    using System;

    /// <summary>
    /// Academic Degree Enum
    /// </summary>
    [Flags]
    [Serializable]
    public enum AcademicDegree
    {
        /// <summary>
        /// Associate is 0, so it is the value an unset AcademicDegree holds.
        /// </summary>
        Associate = 0,

        Foundation = 1,
        
        Bachelor = 2,
        
        Master = 3,
        
        Doctoral = 4,
        
        Professional = 5,
        
        Specialist = 6,
        
        Engineer = 7,
        
        Terminal = 8,
        
        Licentiate = 9,
        
        Magister = 10, 
        
        Diplom = 11,
    }
}
