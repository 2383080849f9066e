namespace Meltazo
{
    public class ApolloEightConstant
    {
        /// <summary>
        /// The EQ level in dB for the Apollo8 product.
        /// </summary>
        public const double EQdbByApolloEight = 4.0;
    }
}    
