/* Stand-in for the functions that BelveTo imports from ole32.dll, and for the plain COM objects
 * behind the running-object table. GetRunningObjectTable hands out the table that the managed
 * part (stubs/win32/Ole32.cs) handed in with StubRegisterTable; CreateBindCtx and StubNewObject
 * make a small COM object whose QueryInterface answers with itself. Built as libole32.so. */
#include <stdlib.h>

typedef struct Object { void **vtbl; int refs; } Object;

static unsigned AddRef(Object *self) { return ++self->refs; }
static unsigned Release(Object *self) { return --self->refs; }
static int QueryInterface(Object *self, const void *iid, void **out) { *out = self; AddRef(self); return 0; }
static void *vtbl[] = { QueryInterface, AddRef, Release };
static Object *table;

void *StubNewObject(void)
{
	Object *o = malloc(sizeof *o);
	o->vtbl = vtbl;
	o->refs = 1;
	return o;
}

void StubRegisterTable(Object *rot) { table = rot; }

int GetRunningObjectTable(unsigned reserved, Object **rot)
{
	*rot = table;
	if (!table) return 1;
	((unsigned (*)(Object *))table->vtbl[1])(table);
	return 0;
}

int CreateBindCtx(unsigned reserved, Object **ctx)
{
	*ctx = StubNewObject();
	return 0;
}
