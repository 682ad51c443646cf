/*
 * A MemoryStream that keeps each written byte range as usual, then decodes that same range as
 * UTF-8 and raises StringWritten with the resulting text.
 */
using System;
using System.Text;
using System.IO;
     

namespace ManagementLayerNS
{    


        public class EventRaisingStreamWriter : MemoryStream
        {
            public event EventHandler<MyEvtArgs<string>> StringWritten;
            private void LaunchEvent(string txtWritten)
            {
            
                if (StringWritten != null)
                {
                    StringWritten(this, new MyEvtArgs<string>(txtWritten));
                }
            }
        
            public override void Write(byte[] buffer, int offset, int count)
            {

                base.Write(buffer, offset, count);
                // Each Write is decoded on its own, so a multi-byte character split across two
                // writes shows as replacement characters in both events. The stored bytes stay
                // intact.
                var str = Encoding.UTF8.GetString(buffer, offset, count);
                LaunchEvent(str);
            }
        
            
        }
}
