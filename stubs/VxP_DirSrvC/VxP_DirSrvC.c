/*
 * Stand-in for VxP_DirSrvC, the native client of the Torrira Directory Server (a host program that
 * is not rebuilt here). It keeps the directory in this process: a tree of items (groups, projects,
 * users, machines...) with their pages of named fields, so that DirectoryServerClient's calls run
 * against it. Sessions are accepted for any non-empty user name; events are never raised.
 * It also answers the two VxP_CorbaHelper calls and the kernel32 calls the client makes (see
 * DirectoryServer.dll.config). Returned memory comes from a low arena because the client walks
 * the returned arrays with 32-bit pointer arithmetic (IntPtr.ToInt32).
 * Built by stubs/VxP_DirSrvC/VxP_DirSrvC.targets (DirectoryServer's project) as libVxP_DirSrvC.so.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <stdio.h>
#include <time.h>
#include <sys/mman.h>

#define MAX_STRING 256
#define ER_USER_CONTEXT_PSW_NOT_FOUND 21u
#define ER_ITEM_NAME_ALREADY_EXIST 14u
#define ER_ITEM_NOT_FOUND 1001u
#define ER_PARENT_ITEM_NOT_FOUND 1002u
#define ER_FIELD_NAME_NOT_FOUND 1007u
#define ER_PAGE_KIND_ALREADY_EXIST 1009u
#define ER_NOT_LOG_TO_SERVER 1011u
#define ITEM_GROUP 1u
#define ITEM_ALIAS 3u
#define ITEM_USER 4u
#define ITEM_MACHINE_GROUP 8u
#define ITEM_SYSTEM_CONFIG 11u
#define ITEM_COMPANY 21u
#define STATE_ACTIVE 3

/* ---- the layouts the client marshals (DirSrvCDLL.cs) ---- */
typedef struct {
    uint32_t ID, ParentID, ScheduleID;
    char Name[MAX_STRING], Path[MAX_STRING];
    int32_t ItemType;
    uint8_t NodeNotEmpty;
    int32_t ItemState;
    uint8_t ItemLock;
} DSC_ITEM_STRUCT;

typedef struct {
    uint32_t ID, ParentID;
    char Name[MAX_STRING], Path[MAX_STRING];
    uint32_t ItemType;
    uint8_t NodeNotEmpty;
    uint32_t ProjectKind, ProjectType, ItemState;
    uint8_t ItemLock;
} DSC_FILTER_ITEM_STRUCT;

typedef struct {
    uint8_t MatchCase, SubFolder, WholeWord, ContainingText;
    char Text[MAX_STRING];
    uint32_t ContainingAliasId;
} DSC_FILTER_OPTION_STRUCT;

typedef struct { DSC_FILTER_ITEM_STRUCT item; DSC_FILTER_OPTION_STRUCT option; } DSC_FILTER_STRUCT;

typedef struct { uint32_t PageKind; uint32_t *PageTypeList; uint32_t PageTypeCount; } DSC_KIND_ELEMENT;

typedef struct {
    uint32_t *IdList; uint32_t IdCount;
    uint32_t *ParentIdList; uint32_t ParentIdCount;
    char Name[MAX_STRING], Path[MAX_STRING];
    uint32_t *ItemTypeList; uint32_t ItemTypeCount;
    uint8_t NodeNotEmpty;
    uint32_t *ItemStateList; uint32_t ItemStateCount;
    DSC_KIND_ELEMENT *PageKindList; uint32_t PageKindCount;
    uint8_t ItemLock;
} DSC_ADVANCED_FILTER_ITEM_STRUCT;

typedef struct { DSC_ADVANCED_FILTER_ITEM_STRUCT item; DSC_FILTER_OPTION_STRUCT option; } DSC_ADVANCED_FILTER_STRUCT;

typedef struct { uint32_t EventFormat, RegisterHandle; void *Data; } DSC_CALL_BACK_EVENT;

/* ---- the directory kept in memory ---- */
typedef struct Field { char name[MAX_STRING]; char *value; struct Field *next; } Field;
typedef struct Page { uint32_t kind, type, state; Field *fields; struct Page *next; } Page;
typedef struct Item { uint32_t id, parent, type, state; char name[MAX_STRING]; Page *pages; int deleted; } Item;

static Item *items;            /* indexed by id; id 0 is unused, 1 is the root */
static uint32_t itemCount, itemCapacity;
static uint32_t sessionUser;   /* the user item of the bound session */
static uint32_t sessionHandle;

/* ---- low memory arena ---- */
static char *arena, *arenaNext, *arenaEnd;

static void *lowalloc(size_t size)
{
    if (!arena) {
        size_t len = 256u << 20;
        char *p = mmap((void *)0x10000000, len, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS, -1, 0);
        if (p == MAP_FAILED) return NULL;
        arena = arenaNext = p; arenaEnd = p + len;
    }
    size = (size + 15) & ~(size_t)15;
    if (arenaNext + size > arenaEnd) return NULL;
    void *p = arenaNext; arenaNext += size;
    memset(p, 0, size);
    return p;
}

static char *lowstr(const char *s)
{
    char *p = lowalloc(strlen(s) + 1);
    if (p) strcpy(p, s);
    return p;
}

static Item *item(uint32_t id)
{
    return (id > 0 && id < itemCount && !items[id].deleted) ? &items[id] : NULL;
}

static Page *page(Item *it, uint32_t kind)
{
    for (Page *p = it ? it->pages : NULL; p; p = p->next)
        if (p->kind == kind) return p;
    return NULL;
}

static Page *add_page(Item *it, uint32_t kind, uint32_t type)
{
    Page *p = calloc(1, sizeof(Page));
    p->kind = kind; p->type = type; p->state = STATE_ACTIVE;
    p->next = it->pages; it->pages = p;
    return p;
}

static uint32_t add_item(uint32_t parent, uint32_t type, const char *name, uint32_t kind, uint32_t pageType)
{
    if (itemCount >= itemCapacity) {
        itemCapacity = itemCapacity ? itemCapacity * 2 : 64;
        uint32_t old = items ? itemCount : 0;
        items = realloc(items, itemCapacity * sizeof(Item));
        memset(items + old, 0, (itemCapacity - old) * sizeof(Item));
    }
    Item *it = &items[itemCount];
    it->id = itemCount; it->parent = parent; it->type = type; it->state = STATE_ACTIVE;
    snprintf(it->name, MAX_STRING, "%s", name ? name : "");
    if (kind) add_page(it, kind, pageType);
    return itemCount++;
}

static void init_directory(void)
{
    if (items) return;
    itemCount = 1;
    add_item(0, ITEM_GROUP, "Root", 0, 0);                  /* VXD_ROOT_ID = 1 */
}

static int has_child_named(uint32_t parent, const char *name)
{
    for (uint32_t i = 1; i < itemCount; i++)
        if (!items[i].deleted && items[i].parent == parent && strcasecmp(items[i].name, name) == 0) return 1;
    return 0;
}

static int is_below(uint32_t id, uint32_t ancestor)
{
    for (Item *it = item(id); it && it->parent; it = item(it->parent))
        if (it->parent == ancestor) return 1;
    return 0;
}

static void path_of(uint32_t id, char *out)
{
    Item *it = item(id);
    if (!it) { out[0] = 0; return; }
    if (it->parent) { path_of(it->parent, out); strncat(out, "\\", MAX_STRING - strlen(out) - 1); }
    else out[0] = 0;
    strncat(out, it->name, MAX_STRING - strlen(out) - 1);
}

static DSC_ITEM_STRUCT *describe(uint32_t id)
{
    Item *it = item(id);
    DSC_ITEM_STRUCT *d = it ? lowalloc(sizeof(DSC_ITEM_STRUCT)) : NULL;
    if (!d) return NULL;
    d->ID = it->id; d->ParentID = it->parent; d->ItemType = (int32_t)it->type; d->ItemState = (int32_t)it->state;
    snprintf(d->Name, MAX_STRING, "%s", it->name);
    path_of(id, d->Path);
    for (uint32_t i = 1; i < itemCount; i++)
        if (!items[i].deleted && items[i].parent == id) { d->NodeNotEmpty = 1; break; }
    return d;
}

/* An array of pointers to item descriptions, as the DS_GetGroupListItemDesc* calls return it. */
static DSC_ITEM_STRUCT **list_of(uint32_t *ids, uint32_t n)
{
    DSC_ITEM_STRUCT **list = lowalloc((n ? n : 1) * sizeof(void *));
    for (uint32_t i = 0; list && i < n; i++) list[i] = describe(ids[i]);
    return list;
}

static int in_list(uint32_t v, const uint32_t *list, uint32_t n)
{
    for (uint32_t i = 0; i < n; i++) if (list[i] == v) return 1;
    return 0;
}

static int matches_text(const Item *it, uint8_t containing, const char *text)
{
    return !containing || !text[0] || strstr(it->name, text) != NULL;
}

/* ---- sessions ---- */
void DS_SetLogState(uint8_t active) { (void)active; }
void DS_SetLogFileName(const char *fileName) { (void)fileName; }
void DS_SetNamingServiceAddress(const char *address, int32_t argc, uint8_t **argv) { (void)address; (void)argc; (void)argv; init_directory(); }
uint32_t CH_LoadDll(const char *namingServiceAddress) { (void)namingServiceAddress; init_directory(); return 0; }
uint32_t CH_UnloadDll(void) { return 0; }

int32_t DS_BindMultiUser(const char *server, const char *user, const char *context, const char *password, uint32_t *handle)
{
    (void)server; (void)context; (void)password;
    init_directory();
    *handle = 0;
    if (!user || !user[0]) return (int32_t)ER_USER_CONTEXT_PSW_NOT_FOUND;
    sessionUser = 0;
    for (uint32_t i = 1; i < itemCount; i++)
        if (!items[i].deleted && items[i].type == ITEM_USER && strcasecmp(items[i].name, user) == 0) sessionUser = i;
    if (!sessionUser) sessionUser = add_item(1, ITEM_USER, user, 0, 0);
    *handle = ++sessionHandle;
    return 0;
}

int32_t DS_BindSessionManager(const char *server, const char *guid, uint32_t serverId, uint32_t *handle)
{
    (void)guid; (void)serverId;
    return DS_BindMultiUser(server, "SessionManager", "system", "", handle);
}

int32_t DS_RestoreSession(const char *server, const char *guid, uint32_t *handle) { (void)server; (void)guid; *handle = 0; return (int32_t)ER_NOT_LOG_TO_SERVER; }
int32_t DS_Unbind(uint32_t handle) { if (handle != sessionHandle || !sessionUser) return (int32_t)ER_NOT_LOG_TO_SERVER; sessionUser = 0; return 0; }
uint8_t DS_SetAutoRebind(uint8_t active, uint32_t handle) { (void)handle; return active; }
int32_t DS_SetNewPassword(const char *psw, uint32_t handle) { (void)psw; (void)handle; return 0; }
int32_t DS_SetTimeoutRestoreGuid(uint32_t timeout, uint32_t handle) { (void)timeout; (void)handle; return 0; }
uint8_t DS_CheckServerActive(uint32_t handle) { (void)handle; return items != NULL; }
uint32_t DS_GetUserId(uint32_t handle) { (void)handle; return sessionUser; }
uint32_t DS_IsUserAdministrator(uint32_t handle) { (void)handle; return 1; }
uint32_t DS_IsUserSuperAdministrator(uint32_t handle) { (void)handle; return 1; }
uint32_t DS_GetUserRight(uint32_t id, uint32_t handle) { (void)id; (void)handle; return 1; }
void *DS_GetSessionGUIDHandle(uint32_t handle) { char s[32]; snprintf(s, sizeof s, "session-%u", handle); return lowstr(s); }
void *DS_GetRestoreGUIDHandle(uint32_t handle) { char s[32]; snprintf(s, sizeof s, "restore-%u", handle); return lowstr(s); }
void *DS_GetDllVersion(void) { return lowstr("stand-in"); }
void *DS_GetCorbaVersion(void) { return lowstr("none"); }
void *DS_GetServerVersion(void) { return lowstr("stand-in"); }
uint32_t DS_ReloadService(uint32_t handle) { (void)handle; return 0; }
uint32_t DS_SetCallBackEventMode(uint32_t mode, uint32_t handle) { (void)mode; (void)handle; return 0; }
int32_t DS_RegisterClientStdEvent(void *fn, void *filter, uint32_t *registerHandle, uint32_t handle) { (void)fn; (void)filter; (void)handle; *registerHandle = 1; return 0; }
int32_t DS_UnregisterClientEvent(uint32_t registerHandle, uint32_t handle) { (void)registerHandle; (void)handle; return 0; }
uint8_t DS_SetStdCallBackFindServerFct(void *fn, uint32_t handle) { (void)fn; (void)handle; return 1; }
uint8_t DS_SetStdCallBackLostServerFct(void *fn, uint32_t handle) { (void)fn; (void)handle; return 1; }
uint32_t DS_BroadcastEvent(void *evt, uint32_t handle) { (void)evt; (void)handle; return 0; }
uint32_t DS_BroadcastEventField(void *evt, uint32_t handle) { (void)evt; (void)handle; return 0; }
uint32_t DS_ReleaseCallBackEvent(DSC_CALL_BACK_EVENT evt, uint32_t handle) { (void)evt; (void)handle; return 0; }

/* ---- items ---- */
void *DS_GetRootNode(uint32_t handle) { (void)handle; init_directory(); return describe(1); }
void *DS_GetItemDescriptionEx(uint32_t id, uint32_t handle) { (void)handle; return describe(id); }
void *DS_GetItemName(uint32_t id, uint32_t handle) { (void)handle; Item *it = item(id); return it ? lowstr(it->name) : NULL; }
uint32_t DS_GetItemParentId(uint32_t id, uint32_t handle) { (void)handle; Item *it = item(id); return it ? it->parent : 0; }
uint32_t DS_GetItemType(uint32_t id, uint32_t handle) { (void)handle; Item *it = item(id); return it ? it->type : 0; }
int32_t DS_GetItemState(uint32_t id, uint32_t handle) { (void)handle; Item *it = item(id); return it ? (int32_t)it->state : 0; }
uint32_t DS_SetItemState(uint32_t id, int32_t state, uint32_t handle) { (void)handle; Item *it = item(id); if (!it) return ER_ITEM_NOT_FOUND; it->state = (uint32_t)state; return 0; }
uint32_t DS_StartItemModification(uint32_t id, uint32_t handle) { (void)handle; return item(id) ? 0 : ER_ITEM_NOT_FOUND; }
uint32_t DS_StopItemModification(uint32_t id, uint8_t cancel, uint32_t handle) { (void)cancel; (void)handle; return item(id) ? 0 : ER_ITEM_NOT_FOUND; }

uint32_t DS_CreateItem(uint32_t parent, DSC_ITEM_STRUCT **newItem, uint32_t type, const char *name, uint32_t kind, uint32_t pageType, uint32_t handle)
{
    (void)handle;
    if (!item(parent)) return ER_PARENT_ITEM_NOT_FOUND;
    if (has_child_named(parent, name)) return ER_ITEM_NAME_ALREADY_EXIST;
    uint32_t id = add_item(parent, type, name, kind, pageType);
    if (newItem) *newItem = describe(id); /* the client reads a pointer to the new description */
    return 0;
}

uint32_t DS_ReCreateItem(uint32_t parent, DSC_ITEM_STRUCT **newItem, uint32_t type, const char *name, uint32_t kind, uint32_t pageType, uint32_t newId, uint32_t handle)
{
    (void)newId;
    return DS_CreateItem(parent, newItem, type, name, kind, pageType, handle);
}

uint32_t DS_CreateAliasItem(uint32_t parent, DSC_ITEM_STRUCT **newItem, uint32_t idRef, const char *name, uint32_t handle)
{
    (void)idRef;
    return DS_CreateItem(parent, newItem, ITEM_ALIAS, name, 0, 0, handle);
}

uint32_t DS_CopyItem(uint32_t sourceId, uint32_t parent, const char *name, DSC_ITEM_STRUCT **newItem, uint32_t handle)
{
    Item *src = item(sourceId);
    if (!src) return ER_ITEM_NOT_FOUND;
    uint32_t r = DS_CreateItem(parent, newItem, src->type, name, 0, 0, handle);
    if (r) return r;
    Item *copy = &items[itemCount - 1];
    for (Page *p = items[sourceId].pages; p; p = p->next) {
        Page *np = add_page(copy, p->kind, p->type);
        for (Field *f = p->fields; f; f = f->next) {
            Field *nf = calloc(1, sizeof(Field));
            strcpy(nf->name, f->name); nf->value = strdup(f->value);
            nf->next = np->fields; np->fields = nf;
        }
    }
    return 0;
}

uint32_t DS_DeleteItem(uint32_t parent, uint32_t id, uint32_t handle)
{
    (void)parent; (void)handle;
    Item *it = item(id);
    if (!it || id == 1) return ER_ITEM_NOT_FOUND;
    for (uint32_t i = 1; i < itemCount; i++)
        if (is_below(i, id)) items[i].deleted = 1;
    it->deleted = 1;
    return 0;
}

uint32_t DS_SetItemName(uint32_t id, const char *name, uint32_t handle)
{
    (void)handle;
    Item *it = item(id);
    if (!it) return ER_ITEM_NOT_FOUND;
    if (has_child_named(it->parent, name)) return ER_ITEM_NAME_ALREADY_EXIST;
    snprintf(it->name, MAX_STRING, "%s", name);
    return 0;
}

uint32_t DS_MoveItem(uint32_t id, uint32_t newParent, uint32_t handle)
{
    (void)handle;
    Item *it = item(id);
    if (!it) return ER_ITEM_NOT_FOUND;
    if (!item(newParent) || newParent == id || is_below(newParent, id)) return ER_PARENT_ITEM_NOT_FOUND;
    it->parent = newParent;
    return 0;
}

uint32_t DS_ActivateItemRecursive(uint32_t id, uint32_t handle)
{
    (void)handle;
    if (!item(id)) return ER_ITEM_NOT_FOUND;
    for (uint32_t i = 1; i < itemCount; i++)
        if (i == id || is_below(i, id)) items[i].state = STATE_ACTIVE;
    return 0;
}

/* The well-known system items (VXD_BASE_ITEM_ENUM), made on first request under the root. */
uint32_t DS_GetBaseItemId(uint32_t which, uint32_t handle)
{
    static const char *names[] = { "System", "Servers", "Schedules", "Stations", "Configuration",
        "Pronto call results", "Administrators", "Administrator", "SQL Server", "Phone templates" };
    static uint32_t ids[10];
    (void)handle;
    init_directory();
    if (which >= 10) return 0;
    if (!item(ids[which]))
        ids[which] = add_item(1, which == 7 ? ITEM_USER : which == 3 ? ITEM_MACHINE_GROUP : which == 4 ? ITEM_SYSTEM_CONFIG : ITEM_GROUP, names[which], 0, 0);
    return ids[which];
}

uint32_t DS_GetTopGroupWithKind(uint32_t kind, uint32_t handle)
{
    (void)handle;
    init_directory();
    for (uint32_t i = 1; i < itemCount; i++)
        if (item(i) && page(&items[i], kind)) return i;
    return 0;
}

uint32_t DS_GetTopCompanyGroupWithKind(uint32_t company, uint32_t kind, uint32_t handle)
{
    (void)handle;
    for (uint32_t i = 1; i < itemCount; i++)
        if (item(i) && page(&items[i], kind) && (company == 0 || is_below(i, company))) return i;
    return 0;
}

/* ---- lists ---- */
static uint32_t *scratch(uint32_t n) { return lowalloc((n ? n : 1) * sizeof(uint32_t)); }

void *DS_GetGroupListItemDescEx(uint32_t parent, uint32_t *count, uint32_t handle)
{
    (void)handle;
    uint32_t *ids = scratch(itemCount), n = 0;
    for (uint32_t i = 1; i < itemCount; i++)
        if (item(i) && items[i].parent == parent) ids[n++] = i;
    *count = n;
    return list_of(ids, n);
}

void *DS_GetGroupListItemDescByEx(uint32_t parent, DSC_FILTER_STRUCT *filter, uint32_t *count, uint32_t handle)
{
    (void)handle;
    uint32_t *ids = scratch(itemCount), n = 0;
    for (uint32_t i = 1; i < itemCount; i++) {
        Item *it = item(i);
        if (!it || !(it->parent == parent || (filter->option.SubFolder && is_below(i, parent)))) continue;
        if (filter->item.ItemType && it->type != filter->item.ItemType) continue;
        if (filter->item.ItemState && it->state != filter->item.ItemState) continue;
        Page *p = filter->item.ProjectKind ? page(it, filter->item.ProjectKind) : NULL;
        if (filter->item.ProjectKind && (!p || (filter->item.ProjectType && p->type != filter->item.ProjectType))) continue;
        if (!matches_text(it, filter->option.ContainingText, filter->option.Text)) continue;
        ids[n++] = i;
    }
    *count = n;
    return list_of(ids, n);
}

void *DS_GetGroupListItemDescByAdvancedEx(uint32_t parent, DSC_ADVANCED_FILTER_STRUCT *filter, uint32_t *count, uint32_t handle)
{
    (void)handle;
    DSC_ADVANCED_FILTER_ITEM_STRUCT *f = &filter->item;
    uint32_t *ids = scratch(itemCount), n = 0;
    for (uint32_t i = 1; i < itemCount; i++) {
        Item *it = item(i);
        if (!it || !(it->parent == parent || (filter->option.SubFolder && is_below(i, parent)))) continue;
        if (f->IdCount && !in_list(i, f->IdList, f->IdCount)) continue;
        if (f->ParentIdCount && !in_list(it->parent, f->ParentIdList, f->ParentIdCount)) continue;
        if (f->ItemTypeCount && !in_list(it->type, f->ItemTypeList, f->ItemTypeCount)) continue;
        if (f->ItemStateCount && !in_list(it->state, f->ItemStateList, f->ItemStateCount)) continue;
        int kindOk = f->PageKindCount == 0;
        for (uint32_t k = 0; !kindOk && k < f->PageKindCount; k++) {
            Page *p = page(it, f->PageKindList[k].PageKind);
            kindOk = p && (f->PageKindList[k].PageTypeCount == 0 || in_list(p->type, f->PageKindList[k].PageTypeList, f->PageKindList[k].PageTypeCount));
        }
        if (!kindOk || !matches_text(it, filter->option.ContainingText, filter->option.Text)) continue;
        ids[n++] = i;
    }
    *count = n;
    return list_of(ids, n);
}

/* ---- pages and fields ---- */
uint32_t DS_CreateItemPage(uint32_t id, uint32_t kind, uint32_t type, uint32_t handle)
{
    (void)handle;
    Item *it = item(id);
    if (!it) return ER_ITEM_NOT_FOUND;
    if (page(it, kind)) return ER_PAGE_KIND_ALREADY_EXIST;
    add_page(it, kind, type);
    return 0;
}

/* The kinds as pointer-sized slots: the client steps through them by IntPtr size. */
void *DS_GetItemPageKindList(uint32_t id, uint32_t *count, uint32_t handle)
{
    (void)handle;
    uint32_t n = 0, i = 0;
    Item *it = item(id);
    for (Page *p = it ? it->pages : NULL; p; p = p->next) n++;
    intptr_t *kinds = lowalloc((n ? n : 1) * sizeof(intptr_t));
    for (Page *p = it ? it->pages : NULL; p; p = p->next) kinds[i++] = p->kind;
    *count = n;
    return kinds;
}

uint32_t DS_GetItemPageType(uint32_t id, uint32_t kind, uint32_t handle) { (void)handle; Page *p = page(item(id), kind); return p ? p->type : 0; }
uint32_t DS_GetItemPageState(uint32_t id, uint32_t kind, uint32_t handle) { (void)handle; Page *p = page(item(id), kind); return p ? p->state : 0; }
uint32_t DS_SetItemPageState(uint32_t id, uint32_t state, uint32_t kind, uint32_t handle) { (void)handle; Page *p = page(item(id), kind); if (!p) return ER_ITEM_NOT_FOUND; p->state = state; return 0; }

static Field *field(Page *p, const char *name)
{
    for (Field *f = p ? p->fields : NULL; f; f = f->next)
        if (strcasecmp(f->name, name) == 0) return f;
    return NULL;
}

static uint32_t set_field(uint32_t id, uint32_t kind, const char *name, const char *value)
{
    Item *it = item(id);
    if (!it) return ER_ITEM_NOT_FOUND;
    Page *p = page(it, kind);
    if (!p) p = add_page(it, kind, 0);
    Field *f = field(p, name);
    if (!f) { f = calloc(1, sizeof(Field)); snprintf(f->name, MAX_STRING, "%s", name); f->next = p->fields; p->fields = f; }
    else free(f->value);
    f->value = strdup(value ? value : "");
    return 0;
}

uint32_t DS_SetStringItemPageField(uint32_t id, uint32_t kind, const char *name, const char *value, uint32_t handle) { (void)handle; return set_field(id, kind, name, value); }
uint32_t DS_SetLongItemPageField(uint32_t id, uint32_t kind, const char *name, int32_t value, uint32_t handle) { char s[32]; (void)handle; snprintf(s, sizeof s, "%d", value); return set_field(id, kind, name, s); }
uint32_t DS_SetULongItemPageField(uint32_t id, uint32_t kind, const char *name, uint32_t value, uint32_t handle) { char s[32]; (void)handle; snprintf(s, sizeof s, "%u", value); return set_field(id, kind, name, s); }
uint32_t DS_SetBoolItemPageField(uint32_t id, uint32_t kind, const char *name, uint8_t value, uint32_t handle) { (void)handle; return set_field(id, kind, name, value ? "1" : "0"); }
uint32_t DS_SetFloatItemPageField(uint32_t id, uint32_t kind, const char *name, float value, uint32_t handle) { char s[64]; (void)handle; snprintf(s, sizeof s, "%g", value); return set_field(id, kind, name, s); }

void *DS_GetStringItemPageField(uint32_t id, uint32_t kind, const char *name, const char *def, uint32_t *result, uint32_t handle)
{
    (void)handle;
    Field *f = field(page(item(id), kind), name);
    *result = f ? 0 : ER_FIELD_NAME_NOT_FOUND;
    return lowstr(f ? f->value : (def ? def : ""));
}

uint32_t DS_GetLongItemPageField(uint32_t id, uint32_t kind, const char *name, uint32_t def, int32_t *result, uint32_t handle)
{
    (void)handle;
    Field *f = field(page(item(id), kind), name);
    *result = f ? 0 : (int32_t)ER_FIELD_NAME_NOT_FOUND;
    return f ? (uint32_t)strtol(f->value, NULL, 10) : def;
}

uint32_t DS_GetULongItemPageField(uint32_t id, uint32_t kind, const char *name, uint32_t def, uint32_t *result, uint32_t handle)
{
    (void)handle;
    Field *f = field(page(item(id), kind), name);
    *result = f ? 0 : ER_FIELD_NAME_NOT_FOUND;
    return f ? (uint32_t)strtoul(f->value, NULL, 10) : def;
}

uint8_t DS_GetBoolItemPageField(uint32_t id, uint32_t kind, const char *name, uint8_t def, int32_t *result, uint32_t handle)
{
    (void)handle;
    Field *f = field(page(item(id), kind), name);
    *result = f ? 0 : (int32_t)ER_FIELD_NAME_NOT_FOUND;
    return f ? (uint8_t)(strcmp(f->value, "0") != 0 && strcasecmp(f->value, "false") != 0) : def;
}

uint32_t DS_DeleteItemPageField(uint32_t id, uint32_t kind, const char *name, uint32_t handle)
{
    (void)handle;
    Page *p = page(item(id), kind);
    for (Field **f = p ? &p->fields : NULL; f && *f; f = &(*f)->next)
        if (strcasecmp((*f)->name, name) == 0) { Field *gone = *f; *f = gone->next; free(gone->value); free(gone); return 0; }
    return ER_FIELD_NAME_NOT_FOUND;
}

/* "name=value" strings, one per field of the page. */
void *DS_GetItemPageFieldList(uint32_t id, uint32_t kind, uint32_t *count, uint32_t handle)
{
    (void)handle;
    Page *p = page(item(id), kind);
    uint32_t n = 0, i = 0;
    for (Field *f = p ? p->fields : NULL; f; f = f->next) n++;
    char **list = lowalloc((n ? n : 1) * sizeof(char *));
    for (Field *f = p ? p->fields : NULL; f; f = f->next) {
        list[i] = lowalloc(strlen(f->name) + strlen(f->value) + 2);
        sprintf(list[i++], "%s=%s", f->name, f->value);
    }
    *count = n;
    return list;
}

/* User information fields live on the user's page of kind 0. */
void DS_SetUserInformationFieldString(uint32_t id, const char *name, const char *value, uint32_t handle) { (void)handle; set_field(id, 0, name, value); }
void DS_SetUserInformationFieldULong(uint32_t id, const char *name, uint32_t value, uint32_t handle) { DS_SetULongItemPageField(id, 0, name, value, handle); }
void DS_SetUserInformationFieldBool(uint32_t id, const char *name, uint8_t value, uint32_t handle) { DS_SetBoolItemPageField(id, 0, name, value, handle); }
void *DS_GetUserInformationFieldList(uint32_t id, uint32_t *count, uint32_t *result, uint32_t handle)
{
    *result = item(id) ? 0 : ER_ITEM_NOT_FOUND;
    return DS_GetItemPageFieldList(id, 0, count, handle);
}

/* ---- companies ---- */
uint32_t DS_CreateCompany(const char *name, uint32_t handle) { (void)handle; init_directory(); return has_child_named(1, name) ? 0 : add_item(1, ITEM_COMPANY, name, 0, 0); }
uint32_t DS_DeleteCompany(uint32_t id, uint32_t handle) { return DS_DeleteItem(0, id, handle); }
uint32_t DS_GetParentCompanyId(uint32_t id, uint32_t handle) { (void)handle; for (Item *it = item(id); it; it = item(it->parent)) if (it->type == ITEM_COMPANY) return it->id; return 0; }
void *DS_GetParentCompanyEx(uint32_t id, uint32_t handle) { uint32_t c = DS_GetParentCompanyId(id, handle); return c ? describe(c) : NULL; }
void *DS_GetCompanyDescEx(const char *name, uint32_t handle) { (void)handle; for (uint32_t i = 1; i < itemCount; i++) if (item(i) && items[i].type == ITEM_COMPANY && strcasecmp(items[i].name, name) == 0) return describe(i); return NULL; }
void *DS_GetAliasRefDescriptionEx(uint32_t id, uint32_t handle) { (void)handle; return describe(id); }
uint32_t DS_GetAliasRefId(uint32_t id, uint32_t handle) { (void)handle; return id; }

/* ---- what the stand-in does not keep (permissions, profiles, session variables): empty answers ---- */
static void *empty(uint32_t *count) { *count = 0; return NULL; }
void *DS_GetPermissionsDesc(uint32_t *count, uint32_t handle) { (void)handle; return empty(count); }
void *DS_GetUserRightsForObject(uint32_t id, uint32_t *count, uint32_t handle) { (void)id; (void)handle; return empty(count); }
void *DS_GetTemplatePermissions(uint32_t id, uint32_t *count, uint32_t handle) { (void)id; (void)handle; return empty(count); }
void *DS_GetProfileObjects(uint32_t id, uint32_t *count, uint32_t handle) { (void)id; (void)handle; return empty(count); }
void *DS_GetGroupProfiles(uint32_t id, uint32_t *count, uint32_t handle) { (void)id; (void)handle; return empty(count); }
void *DS_GetUserProfiles(uint32_t id, uint32_t *count, uint32_t handle) { (void)id; (void)handle; return empty(count); }
void *DS_GetUserCreationRights(uint32_t *count, uint32_t handle) { (void)handle; return empty(count); }
void *DS_GetSessionVariables(const char *guid, uint32_t *count, uint32_t handle) { (void)guid; (void)handle; return empty(count); }
void *DS_GetActiveSessions(void **vars, uint32_t n, uint32_t handle) { (void)vars; (void)n; (void)handle; return NULL; }
void *DS_GetSessionVariable(const char *guid, const char *name, uint32_t handle) { (void)guid; (void)name; (void)handle; return lowstr(""); }
int32_t DS_SetSessionVariable(const char *guid, const char *name, const char *value, uint32_t handle) { (void)guid; (void)name; (void)value; (void)handle; return 0; }
uint32_t DS_SetTemplatePermissions(uint32_t id, void *perms, uint32_t n, uint32_t handle) { (void)id; (void)perms; (void)n; (void)handle; return 0; }
uint32_t DS_SetProfileTemplate(uint32_t id, uint32_t templ, uint32_t handle) { (void)id; (void)templ; (void)handle; return 0; }
uint32_t DS_GetProfileTemplate(uint32_t id, uint32_t handle) { (void)id; (void)handle; return 0; }
uint32_t DS_SetProfileObjects(uint32_t id, void *objs, uint32_t n, uint32_t handle) { (void)id; (void)objs; (void)n; (void)handle; return 0; }
uint32_t DS_SetGroupProfiles(uint32_t id, uint32_t *ids, uint32_t n, uint32_t handle) { (void)id; (void)ids; (void)n; (void)handle; return 0; }
uint32_t DS_SetUserProfiles(uint32_t id, uint32_t *ids, uint32_t n, uint32_t handle) { (void)id; (void)ids; (void)n; (void)handle; return 0; }
uint32_t DS_CreateProjectDatabase(uint32_t id, uint32_t handle) { (void)id; (void)handle; return 0; }
uint32_t DS_ForceCreateProjectDatabase(uint32_t id, uint32_t handle) { (void)id; (void)handle; return 0; }
uint32_t DS_ReloadRole(uint32_t id, uint32_t handle) { (void)id; (void)handle; return 0; }
uint32_t DS_RefreshUserGroupRoles(uint32_t id, uint32_t handle) { (void)id; (void)handle; return 0; }

/* Memory handed out comes from the arena and is kept until the process ends. */
int32_t DS_FreeMemory(void *memory) { (void)memory; return 0; }
void DS_FreeArray(void *list, uint32_t count) { (void)list; (void)count; }
void DS_FreeItemPageFieldList(void *list, uint32_t count) { (void)list; (void)count; }

/* ---- the kernel32 calls of the client ---- */
void OutputDebugString(const char *text) { (void)text; }
void QueryPerformanceCounter(int64_t *ticks) { struct timespec t; clock_gettime(CLOCK_MONOTONIC, &t); *ticks = (int64_t)t.tv_sec * 1000000000 + t.tv_nsec; }
uint32_t GetCurrentThreadId(void) { return 1; }
