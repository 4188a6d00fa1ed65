/*
 * Holds one password string in a public static field shared across the program.
 */
namespace VelbeNia
{
    public class License
    {
        /// <summary>
        /// Not readonly, so any code may reassign it at runtime.
        /// </summary>
        public static string password = "<PASSWORD>";
    }
    
}
