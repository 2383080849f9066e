namespace Meltazo
{
    public class ApolloEightConstant
    {
        /// <summary>
        /// This is a fixed value of 4.0; the name says it is in dB.
        /// </summary>
        public const double EQdbByApolloEight = 4.0;
    }
}    
