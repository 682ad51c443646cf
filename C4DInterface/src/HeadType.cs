/*
 * Names the head kinds: Normal, EA010, EA025 and ET128.
 */
namespace C4DInterface
{
    public enum HeadType { Normal, EA010, EA025, ET128 };

  
}
