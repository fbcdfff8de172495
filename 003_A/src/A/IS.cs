/*
 * Pairs a CS kind with an untyped payload, which XS.M later casts to a DataRow or
 * DataRowCollection according to that kind.
 */
namespace A
{
    using ZenleRex.TDD.Schema.TDDDataRep;
    using System;

    public class IS
    {
        public CS U;

        public Object M;

        public IS(CS U, Object M) 
        {
            this.U = U;
            this.M = M;
        }
    }
}
