/*
 * Gives both expression engines the same view of quota strata from one IParserQuotasProvider.
 * Every per-stratum value is read through the provider's GetStratum with the given stratum
 * argument. Each engine receives a nested adapter that forwards straight to these methods, and the
 * As_ methods build a new adapter on every call.
 */
using System.Collections;
using Evsano.API.Enums;
using uLegacyParser;
using MISAREN.ExpressionParser;

namespace Torrira.SurveyEngine.Parser {
    public class ParserQuotas {
        private IParserQuotasProvider quotas;
        private LegacyParser_IQuotas_Implementation legacyQuotas;
        private MISARENParser_IQuotas_Implementation misarenQuotas;

        public ParserQuotas(IParserQuotasProvider quotas) {
            this.quotas = quotas;
        }

        public int GetFrequency(int stratum) {
            // The stratum argument is passed straight to the provider's GetStratum, and nothing
            // here checks it first. The next two getters do the same.
            return quotas.GetStratum(stratum).Frequency;
        }

        public int GetOnline(int stratum) {
            return quotas.GetStratum(stratum).Online;
        }

        public int GetQuota(int stratum) {
            return quotas.GetStratum(stratum).Quota;
        }

        public int GetStrataCount() {
            return quotas.StrataCount;
        }

        public ArrayList GetStratumIds() {
            // Copies the ids into a new ArrayList on each call, so changing the returned list
            // leaves the provider's collection untouched.
            return new ArrayList(quotas.GetStratumIds());
        }

        public bool IsClosed(int stratum) {
            // Returns true only when the stratum's Status equals 2, and every other value gives
            // false.
            return quotas.GetStratum(stratum).Status == 2;
        }

        public uLegacyParser.IQuotas As_uLegacyParser_IQuotas() {
            // A new adapter replaces the stored one on every call, and the same holds for the
            // MISAREN method below.
            legacyQuotas = new LegacyParser_IQuotas_Implementation(this);
            return legacyQuotas;
        }

        public MISAREN.ExpressionParser.IQuotas As_MISARENParser_IQuotas() {
            misarenQuotas = new MISARENParser_IQuotas_Implementation(this);
            return misarenQuotas;
        }

        /// <summary>
        /// Forwards every member to the outer ParserQuotas so the legacy engine sees the same
        /// values and closed rule as the MISAREN one.
        /// </summary>
        private sealed class LegacyParser_IQuotas_Implementation : uLegacyParser.IQuotas {
            private ParserQuotas outerParserQuotas;

            internal LegacyParser_IQuotas_Implementation(ParserQuotas outerParserQuotas) {
                this.outerParserQuotas = outerParserQuotas;
            }

            public int GetFrequency(int stratum) {
                return outerParserQuotas.GetFrequency(stratum);
            }

            public int GetOnline(int stratum) {
                return outerParserQuotas.GetOnline(stratum);
            }

            public int GetQuota(int stratum) {
                return outerParserQuotas.GetQuota(stratum);
            }

            public int GetStrataCount() {
                return outerParserQuotas.GetStrataCount();
            }

            public ArrayList GetStratumIds() {
                return outerParserQuotas.GetStratumIds();
            }

            public bool IsClosed(int stratum) {
                return outerParserQuotas.IsClosed(stratum);
            }
        }

        /// <summary>
        /// Implements the MISAREN quota interface by calling the same outer methods as the legacy
        /// adapter, one for one.
        /// </summary>
        private sealed class MISARENParser_IQuotas_Implementation : MISAREN.ExpressionParser.IQuotas {
            private ParserQuotas outerParserQuotas;

            internal MISARENParser_IQuotas_Implementation(ParserQuotas outerParserQuotas) {
                this.outerParserQuotas = outerParserQuotas;
            }

            public int GetFrequency(int stratum) {
                return outerParserQuotas.GetFrequency(stratum);
            }

            public int GetOnline(int stratum) {
                return outerParserQuotas.GetOnline(stratum);
            }

            public int GetQuota(int stratum) {
                return outerParserQuotas.GetQuota(stratum);
            }

            public int GetStrataCount() {
                return outerParserQuotas.GetStrataCount();
            }

            public ArrayList GetStratumIds() {
                return outerParserQuotas.GetStratumIds();
            }

            public bool IsClosed(int stratum) {
                return outerParserQuotas.IsClosed(stratum);
            }
        }


    }
}
