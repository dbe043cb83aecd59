/*
 * Stand-in for TorriraString.dll, the product's native string encoder (Method_1 encodes,
 * Method_2 decodes). Its algorithm is the product's own and is not rebuilt here: both calls
 * answer 0 ("not done"), and the callers (LongTablesEx's LtModel, Torrira.Service's VxString)
 * then keep the text as it was given.
 */
#include <stdint.h>

int Method_1(const char *in, char *out, uint32_t size) { (void)in; (void)size; if (out && size) out[0] = 0; return 0; }
int Method_2(const char *in, char *out, uint32_t size) { (void)in; (void)size; if (out && size) out[0] = 0; return 0; }
